using System;
using System.Collections.Generic;
using System.Data;

namespace penmapcore.net
{
    /// <summary>
    /// The parcel logic of the InVeKoS (IACS) template: farm (Betrieb) and field (Schlag) numbers
    /// of a GIS row, and the values the program fills in from a field's graphics (area #16).
    /// </summary>
    public class InVeKoS
    {
        intaface intface;

        public InVeKoS(intaface iface)
        {
            intface = iface;
        }

        public bool GetCurrentBetriebAndSchlag(DataRow row, ref long betriebsnummer, ref long schlagnummer)
        {
            throw new NotImplementedException();
        }

        public bool GetCurrentBetriebAndSchlag(DataTable table, int row, ref long betriebsnummer, ref long schlagnummer)
        {
            throw new NotImplementedException();
        }

        public void UpdateSchlag(DataRow row, List<int> gfxlist, long schlagnummer)
        {
            throw new NotImplementedException();
        }

        public void UpdateSchlag(long schlagnummer)
        {
            throw new NotImplementedException();
        }

        public void UpdatePenmapGeneratedValue(List<int> gfxlist, DataTable table, ref DataRow row, ref List<PenmapGeneratedField> generated)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// Reads a dBASE table file into a table of the data set, named tablename (area #16).
    /// </summary>
    public class DBFreader
    {
        DataSet dataset;
        string filename;
        string tablename;

        public DBFreader(DataSet ds, string file, string table)
        {
            dataset = ds;
            filename = file;
            tablename = table;
        }

        public DataTable ReadRawDBFfile()
        {
            throw new NotImplementedException();
        }
    }
}
