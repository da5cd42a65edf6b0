using System;

namespace penmapcore.net
{
    /// <summary>
    /// Base of the modal toolboxes shown in the main button bar (intaface.MBmodal) and of the
    /// non-modal methods (intaface.NonModalMethod): what kind of tool it is, its undo/redo state,
    /// and its close.
    /// </summary>
    public class MBmodal_parent
    {
        protected intaface iface;
        protected toolboxcategory category;
        protected toolboxtypes toolboxtype;
        protected string name = "";
        public bool closemenowplease;
        public bool inhibitLogoToHome;

        public MBmodal_parent(intaface iface, toolboxcategory category, toolboxtypes toolboxtype, string name)
        {
            this.iface = iface;
            this.category = category;
            this.toolboxtype = toolboxtype;
            this.name = name;
        }

        public toolboxcategory Category
        {
            get { return category; }
        }

        public toolboxtypes Toolboxtype
        {
            get { return toolboxtype; }
        }

        public string Name
        {
            get { return name; }
        }

        public virtual bool HasUndoRedo
        {
            get { return false; }
        }

        public virtual bool UndoAvailable
        {
            get { return false; }
        }

        public virtual bool RedoAvailable
        {
            get { return false; }
        }

        // The tools' own work (editing #15, GIS #16, total station #18, stake-out #19).
        public virtual void RightClick(object sender, EventArgs e)
        {
            throw new NotImplementedException();
        }

        public virtual void ExecUndo()
        {
            throw new NotImplementedException();
        }

        public virtual void ExecRedo()
        {
            throw new NotImplementedException();
        }

        public virtual void CleanPrematureSearchExit()
        {
            throw new NotImplementedException();
        }

        public virtual void PostSetMainImages()
        {
            throw new NotImplementedException();
        }

        public virtual void PrepareForExternalForcedClose()
        {
            throw new NotImplementedException();
        }

        public virtual void Close(bool stakeoutexiting)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The set-up on a known point of a total station (area #18).
    /// </summary>
    public class MBmodal_TSknown : MBmodal_parent
    {
        public bool IntegratedSurveyingMode;

        public MBmodal_TSknown(intaface iface, toolboxcategory category, toolboxtypes toolboxtype, string name)
            : base(iface, category, toolboxtype, name)
        {
        }
    }

    /// <summary>
    /// Adjusts the size and rotation of a placed symbol (area #15).
    /// </summary>
    public class MBmodal_SymAdjust : MBmodal_parent
    {
        public MBmodal_SymAdjust(intaface iface)
            : base(iface, toolboxcategory.symbols, toolboxtypes.SYMADJUST, "")
        {
        }

        public void UpdateRotation(double degrees)
        {
            throw new NotImplementedException();
        }
    }
}
