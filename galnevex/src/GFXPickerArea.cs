/*
 * Builds a picker with a header and eight buttons, each bound by SetButtons to a translated
 * caption, a "#" key and an escodetype. Every click, header included, goes through Button_Click to
 * the inherited ProcessButtonClick. InitializeComponent must run before SetButtons, which uses the
 * buttons it creates.
 */
using GalsaNor;
using penmapcore.net;

namespace galnevex
{
    public partial class GFXPickerArea : GFXPickerParent
    {
        public GFXPickerArea()
        {
            // SetButtons is not called here, so the buttons stay unconfigured.
            InitializeComponent();
        }

        public GFXPickerArea( GFXPicker_EventHandler Desthandler )
        {
            InitializeComponent();
            SetButtons( true );
            // Subscribes the handler directly; the three-argument constructor hands it to the base
            // instead.
            GFXPicker_Event += Desthandler;
        }

        public GFXPickerArea( GFXPicker_EventHandler Desthandler,
            int topRef, int bottomRef )
            :
            base( Desthandler, topRef, bottomRef )
        {
            InitializeComponent();
            SetButtons( true );
        }

        protected override void SetButtons( bool enabled )
        {
            // The header's caption comes from its own full name, and it stays enabled regardless
            // of enabled.
            SetOneButton( label1, AATools.GetTrText( AATools.GetFullName( label1 ) ),
                "#PK_CLOSE", escodetype.NO, true );

            SetOneButton( Button3, AATools.GetTrText( "_gfxPolyline" ),
                "#C_POLY", escodetype.POLY, enabled );
            SetOneButton( Button4, AATools.GetTrText( "_gfxCurve" ),
                "#C_CURVE", escodetype.CURVE, enabled );
            SetOneButton( Button5, AATools.GetTrText( "_gfxArc" ),
                "#C_ARC", escodetype.ARC, enabled );
            SetOneButton( Button6, AATools.GetTrText( "_gfxCircle" ),
                "#C_CIRCLE1", escodetype.CIRCLE1, enabled );
            SetOneButton( Button7, AATools.GetTrText( "_gfxCircle2" ),
                "#C_CIRCLE2", escodetype.CIRCLE2, enabled );
            SetOneButton( Button8, AATools.GetTrText( "_gfxCircle3" ),
                "#C_CIRCLE3", escodetype.CIRCLE3, enabled );

            SetOneButton( Button11, AATools.GetTrText( "_gfxRectange3" ),
                "#C_RECT3", escodetype.RECT3, enabled );
            // Passes true, not enabled, so this button stays usable when the others are disabled.
            SetOneButton( Button12, AATools.GetTrText( "_gfxRectange2" ),
                "#C_RECT2", escodetype.RECT2, true );
        }

        private void Button_Click( object sender, System.EventArgs e )
        {
            ProcessButtonClick( sender, e );
        }


    }
}
