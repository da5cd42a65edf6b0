using System;
using GalsaNor;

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

        // The tools' own work (editing, GIS, total station) overrides these; a
        // toolbox of none of its own has no menu, no undo and nothing to clean up.
        /// <summary>
        /// The right-click (long press) on the canvas or a bar button of the toolbox.
        /// </summary>
        public virtual void RightClick(object sender, EventArgs e)
        {
        }

        public virtual void ExecUndo()
        {
        }

        public virtual void ExecRedo()
        {
        }

        /// <summary>
        /// The toolbox is left while it still waits for a tap or a search: what it started is
        /// stopped.
        /// </summary>
        public virtual void CleanPrematureSearchExit()
        {
            if (iface.EditTool != intaface.edittool.none) iface.EndTool();
        }

        /// <summary>
        /// The main bar has been laid out: a toolbox may set its own buttons over it.
        /// </summary>
        public virtual void PostSetMainImages()
        {
        }

        /// <summary>
        /// The toolbox is about to be closed from outside (the logo, another mode).
        /// </summary>
        public virtual void PrepareForExternalForcedClose()
        {
            closemenowplease = true;
        }

        /// <summary>
        /// Closes the toolbox: the engine lets go of it and the main bar returns from the
        /// toolbox's buttons to the bar it came from (stakeoutexiting: left for another screen,
        /// which sets the bar itself).
        /// </summary>
        public virtual void Close(bool stakeoutexiting)
        {
            if (iface.MBmodal == this) iface.MBmodal = null;
            if (iface.NonModalMethod == this) iface.NonModalMethod = null;
            // Only a toolbox showing its own buttons (the bar in a modal mode) gives the bar back.
            if (stakeoutexiting) return;
            if (global.mainButtonMode != MainButtonMode.Modal && global.mainButtonMode != MainButtonMode.CollectModal) return;
            MainModalEventArgs e = new MainModalEventArgs();
            e.restoremode = (global.mainButtonMode == MainButtonMode.CollectModal) ? global.SurveyCollectionMode : MainButtonMode.Main;
            iface.SendMainModalStateEvent(e);
        }
    }

    /// <summary>
    /// The set-up on a known point of a total station.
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
    /// Adjusts the rotation of the placed symbol GFXindex: its bar holds the rotation,
    /// height and width buttons, whose right-click (MainWindow's SYMADJUST_RightClick) asks for
    /// them, and the finish button. When it ends, a symbol placed by an adjust-after-place code
    /// (Escode) gets its GIS record (GeneralSignalPlus.AdjGISreturn).
    /// </summary>
    public class MBmodal_SymAdjust : MBmodal_parent
    {
        public int GFXindex = -1;
        public escode Escode;

        public MBmodal_SymAdjust(intaface iface)
            : base(iface, toolboxcategory.ADJUSTMENTS, toolboxtypes.SYMADJUST, "")
        {
        }

        public MBmodal_SymAdjust(intaface iface, int gfxindex, escode esc)
            : this(iface)
        {
            GFXindex = gfxindex;
            Escode = esc;
            name = AATools.GetTrText("_SymbolAdjust", "Symbol");
        }

        /// <summary>
        /// The rotation (degrees) the symbol is to take.
        /// </summary>
        public double Rotation;

        public void UpdateRotation(double degrees)
        {
            Rotation = degrees;
            graphicssymbol gs = iface.st.WRAP.GFX_GetData(GFXindex) as graphicssymbol;
            if (gs == null) return;
            gs.rotation = degrees;
            global.modified = true;
            iface.RedrawMap(RedrawMapMode.full, 0);
        }

        /// <summary>
        /// Shows its bar over the main map or the collect bar.
        /// </summary>
        public void Present()
        {
            iface.MBmodal = this;
            MainModalEventArgs e = new MainModalEventArgs();
            // over the collect bar it gives the collect bar back when it ends
            if (global.mainButtonMode == global.SurveyCollectionMode) e.restoremode = global.SurveyCollectionMode;
            e.buts.AddRange(new M_buttonbarfunc[] { M_buttonbarfunc.ElipseRot, M_buttonbarfunc.scaleHi, M_buttonbarfunc.ScaleWide, M_buttonbarfunc.ElementEdit_Finish });
            iface.SendMainModalStateEvent(e);
        }

        public override void Close(bool stakeoutexiting)
        {
            base.Close(stakeoutexiting);
            if (Escode != null) iface.SendGeneralSignalPlus(iface, GeneralSignalPlus.AdjGISreturn, new SymbolPostGIS(GFXindex, Escode));
        }
    }
}
