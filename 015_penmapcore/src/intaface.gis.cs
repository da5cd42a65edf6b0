using System;
using System.Collections.Generic;

namespace penmapcore.net
{
    /// <summary>
    /// intaface: #16 feature codes and GIS.
    /// </summary>
    public partial class intaface
    {
        public void ESCODE_ManagePointCode(GeneralSignal signal)
        {
            throw new NotImplementedException();
        }

        public void SelectFromGIS(M_buttonbarfunc function)
        {
            throw new NotImplementedException();
        }

        public void respond_menu_buildGISGFX()
        {
            throw new NotImplementedException();
        }

        public void addGISheighttool(bool aux, buttgisinfo info)
        {
            throw new NotImplementedException();
        }

        public void addGISwidthtool(bool aux, buttgisinfo info)
        {
            throw new NotImplementedException();
        }

        public void addGISsepDisttool(bool aux, buttgisinfo info)
        {
            throw new NotImplementedException();
        }

        public void GenerateInVeKoSReport(long betriebsnummer, long feldnummer)
        {
            throw new NotImplementedException();
        }
    }
}
