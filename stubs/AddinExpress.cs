// Stand-in for Add-in Express (AddinExpress.MSO, AddinExpress.WD), the framework that Word loads
// the add-in through: the add-in module, ribbon buttons and Word task panes, only as far as the
// add-in and the example host call them. Task panes are plain Windows Forms windows.
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace AddinExpress.MSO
{
    public class ADXAddinModule : Component
    {
        protected IContainer components = new Container();

        public static ADXAddinModule CurrentInstance { get; private set; }

        public object HostApplication { get; private set; }

        public event EventHandler AddinStartupComplete;

        // What the host does when it loads the add-in: hands over its application and starts it.
        public void ConnectToHost(object hostApplication)
        {
            HostApplication = hostApplication;
            CurrentInstance = this;
            AddinStartupComplete?.Invoke(this, EventArgs.Empty);
        }

        // What the host does when the user clicks a ribbon button of the add-in.
        public void ClickRibbonButton(string caption)
        {
            components.Components.OfType<ADXRibbonButton>().First(b => b.Caption == caption).RaiseClick();
        }
    }

    public class ADXRibbonButton : Component
    {
        public ADXRibbonButton(IContainer container) { container.Add(this); }

        public string Caption { get; set; }

        public event EventHandler OnClick;

        internal void RaiseClick() { OnClick?.Invoke(this, EventArgs.Empty); }
    }
}

namespace AddinExpress.WD
{
    using AddinExpress.MSO;

    public enum ADXRegionState { adxRegionStateDocked, adxRegionStateFloating }

    public class ADXAfterTaskPaneShowEventArgs : EventArgs { }

    public delegate void ADXAfterTaskPaneShowEventHandler(object sender, ADXAfterTaskPaneShowEventArgs e);

    public class ADXWordTaskPane : Form
    {
        public ADXAddinModule AddinModule { get; internal set; }

        public ADXRegionState RegionState { get; set; }

        public event ADXAfterTaskPaneShowEventHandler ADXAfterTaskPaneShow;

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            ADXAfterTaskPaneShow?.Invoke(this, new ADXAfterTaskPaneShowEventArgs());
        }
    }

    public class ADXWordTaskPanesManager : Component
    {
        public ADXWordTaskPanesManager(IContainer container) { container.Add(this); }

        public ADXAddinModule AddinModule { get; set; }
    }

    public class ADXWordTaskPanesCollectionItem : Component
    {
        private ADXWordTaskPane instance;

        public ADXWordTaskPanesCollectionItem(IContainer container) { container.Add(this); }

        public ADXWordTaskPanesManager TaskPanesManager { get; set; }

        public Type TaskPaneClass { get; set; }

        // The pane of the host's one window, created when first asked for and again after it was closed.
        public ADXWordTaskPane CurrentTaskPaneInstance
        {
            get
            {
                if (instance == null || instance.IsDisposed)
                {
                    instance = (ADXWordTaskPane)Activator.CreateInstance(TaskPaneClass);
                    instance.AddinModule = TaskPanesManager.AddinModule;
                }
                return instance;
            }
        }
    }
}
