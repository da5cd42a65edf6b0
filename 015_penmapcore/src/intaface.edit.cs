using System;
using System.Collections.Generic;

namespace penmapcore.net
{
    /// <summary>
    /// intaface: #15 editing tools and background maps.
    /// </summary>
    public partial class intaface
    {
        public void Request_Mouse_Coord_for_Nearest_backgroundgraphic()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_textadjust()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_symboladjust()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_DTM()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_gfxsymbol()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_shapelist()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_backgroundmaps()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_geophysics()
        {
            throw new NotImplementedException();
        }

        public void respond_selectroute(ReplaceSectionSpec spec)
        {
            throw new NotImplementedException();
        }

        public void addlayertoolbox()
        {
            throw new NotImplementedException();
        }

        public void addgfxselectortool(List<int> gfxindices, GeneralSignalPlus returnsignal, ReplaceSectionSpec spec)
        {
            throw new NotImplementedException();
        }

        public List<int> Request_PolyGraphics_ContainingStartEndNodes(ReplaceSectionSpec spec, bool reversewind, bool collectfirst)
        {
            throw new NotImplementedException();
        }

        public void remote_textadjust2(int gfxindex, graphicstext text, object source)
        {
            throw new NotImplementedException();
        }

        public rboxrec GetDbackObjectBounds(int index)
        {
            throw new NotImplementedException();
        }
    }
}
