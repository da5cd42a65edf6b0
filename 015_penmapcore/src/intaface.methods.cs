using System;
using System.Collections.Generic;

namespace penmapcore.net
{
    /// <summary>
    /// intaface: #19 measuring methods.
    /// </summary>
    public partial class intaface
    {
        public void respond_menu_snapnode()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_freenode()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_freehandNEW()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_enterdatanode()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_bearnode()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_bilatnode()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_chainnode()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_constructionnode()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_extend(bool fromend)
        {
            throw new NotImplementedException();
        }

        public void respond_menu_walk()
        {
            throw new NotImplementedException();
        }

        public void respond_menu_snaptopolypath()
        {
            throw new NotImplementedException();
        }
    }
}
