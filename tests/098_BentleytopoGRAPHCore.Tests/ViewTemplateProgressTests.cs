using System;
using System.Linq;
using Bentley.Internal.MicroStation;
using Bentley.MicroStation.Templates.Support;
using Bentley.topoGRAPH.Core;
using TortaTix.Point;
using Xunit;
using HostElement = Bentley.Internal.MicroStation.Elements.Element;

namespace TopographCoreTests
{
    /// <summary>Views, element templates and the progress bar, as the add-in's commands use them.</summary>
    public unsafe class ViewTemplateProgressTests
    {
        [Fact]
        public void ViewsAreTurnedOnFittedRotatedFencedAndGivenAModel ()
        {
            ITGViewManager views = TestApplication.Load ().ViewManager;
            ModelReference.Active = new ModelReference ("Views " + Guid.NewGuid ());

            Assert.True (views.TurnOn (5));
            Assert.True (views.IsVisible (5));
            Assert.True (views.FitToPoints (5, new CPPoint3D (10, 20, 0), new CPPoint3D (4, 30, 0)));
            double* origin = stackalloc double[3], delta = stackalloc double[3];
            Host.mdlView_getArea (5, origin, delta);
            Assert.Equal (new[] { 4000.0, 20000.0, 6000.0, 10000.0 }, new[] { origin[0], origin[1], delta[0], delta[1] });
            Assert.True (views.RotateView (5, Math.PI / 2));
            double* rotation = stackalloc double[9];
            Host.mdlView_getRotation (rotation, 5);
            Assert.Equal (-1.0, rotation[1], 9);
            Assert.True (views.SetModel (5, ModelReference.Active));
            Assert.Equal (ModelReference.Active.Handle, Host.mdlView_getModel (5));
            Assert.True (views.CreateNamedView (5, "Plan", "Plan view", "", 0, 0));
            Assert.True (views.AttachNamedViewToSheetView ("Plan", 6));
            Assert.False (views.AttachNamedViewToSheetView ("No such view", 6));

            CPPoint3DCollection fence = new CPPoint3DCollection { new CPPoint3D (0, 0, 0), new CPPoint3D (1, 0, 0), new CPPoint3D (1, 1, 0) };
            Assert.True (views.CreateFence (5, fence));
            Assert.Equal (3, Host.mdlFence_getPointCount ());
            Assert.False (views.CreateFence (5, new CPPoint3DCollection { new CPPoint3D (0, 0, 0) }));

            Assert.True (views.TurnOff (5));
            Assert.False (views.IsVisible (5));
            Assert.False (views.Fit (5));
            Assert.False (views.IsValidIndex (8));
        }

        [Fact]
        public void ANamedViewWithALongNameIsSaved ()
        {
            ITGViewManager views = TestApplication.Load ().ViewManager;
            ModelReference.Active = new ModelReference ("Long view " + Guid.NewGuid ());

            Assert.True (views.TurnOn (5));
            Assert.True (views.CreateNamedView (5, new string ('P', 2100), "Plan view", "", 0, 0));
        }

        [Fact]
        public void TemplatesApplyToElementsByTheirTopographNameAndCanBeRemoved ()
        {
            TestApplication.Load ();
            HostSession.DefineConfigurationVariable (TemplateExtensionManager.DataFileConfigVar, "TemplateData.xml");
            TemplateExtensionManager.ReloadTrees ();
            ModelReference model = ModelReference.Active = new ModelReference ("Templates " + Guid.NewGuid ());
            HostElement line = new HostElement (model, HostElement.ElementType.LINE);

            // The data file's template Survey\Boundary (colour 3, weight 2); a bare name is looked up in the add-in's own folder.
            Assert.True (TGTemplateHelper.AttachAndApplyAnyToElement ("Survey\\Boundary", line));
            Assert.Equal (2, line.Weight);
            Assert.False (TGTemplateHelper.AttachAndApplyToElement ("Boundary", line));
            Assert.True (TGTemplateHelper.RemoveAnyFromElement ("Survey\\Boundary", line));
            Assert.False (TGTemplateHelper.RemoveAnyFromElement ("Survey\\Boundary", line));

            Assert.True (TGTemplateHelper.ActivateAny ("Survey\\Mark"));
            Assert.Equal (1, model.ActiveColor.Index);
            Assert.False (TGTemplateHelper.ActivateAny ("Survey\\NoSuchTemplate"));
            Assert.Contains ("Survey\\Boundary", TGTemplateHelper.GetAllElementTemplates ());
        }

        [Fact]
        public void TheProgressBarStepsThroughItsRangeInPercent ()
        {
            using (TGProgressBar progress = new TGProgressBar (4))
            {
                int percent;
                string message;
                Assert.True (progress.Show ("Importing"));
                progress.Step ();
                progress.Step ("Triangulating");
                Assert.True (Host.CompletionBar (out percent, out message));
                Assert.Equal (50, percent);
                Assert.Equal ("Triangulating", message);
                progress.Step ();
                progress.Step ();
                progress.Step ();
                Host.CompletionBar (out percent, out message);
                Assert.Equal (100, percent);
                progress.Done ();
                Assert.False (Host.CompletionBar (out percent, out message));
            }
        }
    }
}
