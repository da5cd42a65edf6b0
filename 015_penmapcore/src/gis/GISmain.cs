using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace penmapcore.net
{
    /// <summary>
    /// The survey's GIS data (intaface.gismain): one table per GIS feature class in dataSet, whose
    /// rows point at the graphics they describe. Its work belongs to area #16.
    /// </summary>
    public class GISmain
    {
        /// <summary>
        /// A row of a table matching a graphic.
        /// </summary>
        public class tablepick
        {
            public string tablename = "";
            public int row = -1;
            public List<int> gfxindices = new List<int>();
        }

        public DataSet dataSet = new DataSet();
        public GIStreestore TreeStore = new GIStreestore();

        public DataTable GetDataTable(string tablename)
        {
            if (!dataSet.Tables.Contains(tablename)) return null;
            return dataSet.Tables[tablename];
        }

        public List<string> GIS_GetAvailableTableNames(bool foreground, bool background, bool points, bool lines, bool areas)
        {
            throw new NotImplementedException();
        }

        public List<string> GIS_GetDatafieldNames(string tablename, bool all)
        {
            throw new NotImplementedException();
        }

        public List<stringsplusindex> GIS_GetSpecificForegroundData(string tablename, List<string> columns)
        {
            throw new NotImplementedException();
        }

        public List<stringsplusindex> GIS_GetSpecificBackgroundData(string tablename, List<string> columns)
        {
            throw new NotImplementedException();
        }

        public escodefeature GIS_Get_Feature_Type(string tablename)
        {
            throw new NotImplementedException();
        }

        public void GIS_SetDataTableCHANGEDstate(string tablename, bool changed)
        {
            throw new NotImplementedException();
        }

        public void GIS_change_graphicindex_in_tablerow(List<int> gfxindices, string tablename, int row)
        {
            throw new NotImplementedException();
        }

        public bool GIS_field_compulsory(DataColumn dc)
        {
            throw new NotImplementedException();
        }

        public bool GIS_field_hidden(DataColumn dc)
        {
            throw new NotImplementedException();
        }

        public bool GIS_field_visible(DataColumn dc)
        {
            throw new NotImplementedException();
        }

        public string GIS_getdefaultvalue(DataColumn dc, DataTable table, int index)
        {
            throw new NotImplementedException();
        }

        public GIScontroltype GIS_whichtype(DataColumn dc)
        {
            throw new NotImplementedException();
        }

        public GIScontroltype GIS_whichtype(string typename)
        {
            throw new NotImplementedException();
        }

        public GISdatabaseType GIS_whichDataBasetype(string typename)
        {
            throw new NotImplementedException();
        }

        public DataRow WRAP_GIS_GetRow(DataTable table, int row)
        {
            throw new NotImplementedException();
        }

        public int WRAP_GIS_AddRow(DataTable table, DataRow row, List<int> gfxindices)
        {
            throw new NotImplementedException();
        }

        public void WRAP_GIS_RowHasBeenReplaced(DataTable table, object[] oldvalues, object[] newvalues, int row)
        {
            throw new NotImplementedException();
        }

        public List<tablepick> REA_GIS_find_matching(int gfxindex)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The tree-structured pick lists of GIS fields (area #16).
    /// </summary>
    public class GIStreestore
    {
        public int GetRootItemCount(string tablename, string columnname)
        {
            throw new NotImplementedException();
        }

        public int GetWidestBranch(string tablename, string columnname)
        {
            throw new NotImplementedException();
        }

        public void PopulateControl(string tablename, string columnname, ref TreeView control)
        {
            throw new NotImplementedException();
        }

        public int TreeIndex(string tablename, string columnname)
        {
            throw new NotImplementedException();
        }

        public GIStreelist GetTreeAtIndex(int index)
        {
            throw new NotImplementedException();
        }

        public List<int> GiveTreeRoute(string tablename, string columnname, string entry)
        {
            throw new NotImplementedException();
        }
    }
}
