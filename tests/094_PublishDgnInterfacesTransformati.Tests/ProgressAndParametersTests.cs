using System;
using System.Collections.Generic;
using PublishDgn.Interfaces.Transformation;
using Xunit;

public class ProgressAndParametersTests
{
    [Fact]
    public void ProgressEvent_ReachesEverySubscriberOfTheSharedNotifier_UntilRemoved()
    {
        List<string> seen = new List<string> ();
        ProgressDelegate first = (data, message) => seen.Add ("1:" + data + ":" + message);
        ProgressDelegate second = (data, message) => seen.Add ("2:" + data);
        ProgressNotifier.GetInstance ().ProgressEvent += first;
        ProgressNotifier.GetInstance ().ProgressEvent += second;

        ProgressNotifier.GetInstance ().TriggerEvent ("0000000010", "Mapping schemas");
        ProgressNotifier.GetInstance ().ProgressEvent -= first;
        ProgressNotifier.GetInstance ().ProgressEvent -= second;
        ProgressNotifier.GetInstance ().TriggerEvent ("0000000020", "after");

        Assert.Same (ProgressNotifier.GetInstance (), ProgressNotifier.GetInstance ());
        Assert.Equal (new[] { "1:0000000010:Mapping schemas", "2:0000000010" }, seen);
    }

    [Fact]
    public void MergeParameters_CopyTheArrays_AndNullArraysThrow()
    {
        string[] input = { "a.imodel", "b.imodel" };
        ParametersForMergerSchemasTransformation parameters = new ParametersForMergerSchemasTransformation (input, new string[0]);
        input[0] = "changed";

        Assert.Equal (new[] { "a.imodel", "b.imodel" }, parameters.InputIModelsList);
        Assert.Empty (parameters.OutputIModelsList);
        Assert.Throws<ArgumentNullException> (() => new ParametersForMergerSchemasTransformation (null, new string[0]));
        Assert.Throws<ArgumentNullException> (() => new ParametersForMergerSchemasTransformation (new string[0], null));
    }
}
