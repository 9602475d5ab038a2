using Bentley.APModeling.Info;
using Xunit;

public class ExpressionTests
{
    [Fact]
    public void EvaluatesAnExpressionIntoNumberAndText ()
    {
        double value = 0;
        string text = "2*3";
        Assert.True (ExpressionEvaluator.Evaluate (ref value, ref text));
        Assert.Equal (6.0, value);
        Assert.Equal ("6", text);
    }

    [Fact]
    public void BadOrEmptyTextLeavesTheValuesAlone ()
    {
        double value = 1.5;
        string text = "2*";
        Assert.False (ExpressionEvaluator.Evaluate (ref value, ref text));
        Assert.Equal (1.5, value);
        Assert.Equal ("2*", text);
        string result;
        Assert.False (ExpressionEvaluator.Evaluate (out result, ""));
        Assert.Equal ("", result);
    }
}
