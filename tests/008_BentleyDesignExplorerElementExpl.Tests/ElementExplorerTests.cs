using System.Collections.Generic;
using Bentley.DesignExplorer;
using Bentley.DesignExplorer.ElementExplorer;
using Bentley.Internal.MicroStation;
using Bentley.Internal.MicroStation.Elements;
using Bentley.MicroStation;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>An enabler as 056 and 078 write them: created on load, it adds its node creator.</summary>
[InstanceOnLoad]
internal class TextNodeCreator : IElementNavigatorNodeCreator
{
    public TextNodeCreator ()
    {
        if (null != DgnNavigatorNodeCreatorManager.Get ())
            DgnNavigatorNodeCreatorManager.Get ().AddNavigatorNodeCreator (this);
    }

    /// <summary>Text elements only; every other element is left to the creators added before.</summary>
    public unsafe NavigatorNode CreateNavigatorNodeForElement (NodeCreateStatus* createStatusOut, INavigatorTreeProvider providerIn, Element elementIn)
    {
        if (Element.ElementType.TEXT != elementIn.Type)
            return null;
        *createStatusOut = NodeCreateStatus.STATUS_SUCCEED;
        return new NavigatorNode (providerIn, this);
    }
}

/// <summary>ElementExplorer.Get as the parts call it, with this assembly named as an enabler (the first call loads them).</summary>
internal static class Explorer
{
    public static ElementExplorer Get ()
    {
        HostSession.DefineConfigurationVariable ("MS_ELEMENTEXPLORER_ENABLERS", typeof (Explorer).Assembly.Location);
        return ElementExplorer.Get ();
    }
}

public class ElementExplorerTests
{
    private sealed class Handler : IChangeHandler
    {
        private readonly string m_name;
        private readonly bool m_handles;
        private readonly List<string> m_asked;

        public Handler (string name, bool handles, List<string> asked)
        {
            m_name = name;
            m_handles = handles;
            m_asked = asked;
        }

        public bool HandleChange (DgnProvider providerIn, IChangeContext changeContextIn)
        {
            m_asked.Add (m_name);
            return m_handles;
        }
    }

    [Fact]
    public void EnablerCreatorIsAskedBeforeTheDefaultCreator ()
    {
        Explorer.Get ();

        Element text = new Element (ModelReference.Active, Element.ElementType.TEXT);
        Element line = new Element (ModelReference.Active, Element.ElementType.LINE);
        NavigatorNode textNode = DgnNavigatorNodeCreatorManager.Get ().CreateNavigatorNodeForElement (null, text);
        NavigatorNode lineNode = DgnNavigatorNodeCreatorManager.Get ().CreateNavigatorNodeForElement (null, line);

        Assert.Equal (typeof (TextNodeCreator).FullName, textNode.DomainAdapter.GetType ().FullName);
        NavElement navElement = Assert.IsType<NavElement> (lineNode.DomainAdapter);
        Assert.Same (line, navElement.Element);
    }

    [Fact]
    public void ChangeHandlerAddedLastIsAskedFirstAndStopsTheRest ()
    {
        ChangeHandlerManager manager = ChangeHandlerManager.Create ();
        List<string> asked = new List<string> ();
        Handler first = new Handler ("first", true, asked);
        Handler passing = new Handler ("passing", false, asked);
        Handler handling = new Handler ("handling", true, asked);
        Assert.Equal (32768, manager.AddChangeHandler (null));
        manager.AddChangeHandler (first);
        manager.AddChangeHandler (handling);
        manager.AddChangeHandler (passing);
        try
        {
            manager.HandleChange (null, null);
            Assert.Equal (new[] { "passing", "handling" }, asked);
        }
        finally
        {
            manager.RemoveChangeHandler (first);
            manager.RemoveChangeHandler (handling);
            manager.RemoveChangeHandler (passing);
        }
    }

    [Fact]
    public void RegistryPromotesTheNextNodeWhenThePrimaryLeaves ()
    {
        GenericRegistry<string> registry = new GenericRegistry<string> ();
        NavigatorNode primary = new NavigatorNode (null, "a");
        NavigatorNode second = new NavigatorNode (null, "b");
        NavigatorNode third = new NavigatorNode (null, "c");
        registry.RegisterNode (primary, "level 1");
        registry.RegisterNode (second, "level 1");
        registry.RegisterNode (third, "level 1");
        registry.RegisterNode (second, "level 1");
        Assert.Same (primary, second.PrimaryNode);
        Assert.Equal (3, registry.GetNodes ("level 1").Count);

        registry.DeregisterNode (primary, "level 1");

        Assert.Same (second, registry.GetNode ("level 1"));
        Assert.Null (second.PrimaryNode);
        Assert.Same (second, third.PrimaryNode);
        registry.DeregisterNode (second, "level 1");
        registry.DeregisterNode (third, "level 1");
        Assert.Null (registry.GetNode ("level 1"));
    }
}
