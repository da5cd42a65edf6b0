using System;
using System.Collections.Generic;
using System.Drawing;

namespace penmapcore.net
{
    /// <summary>
    /// The members of a feature code that act on the survey store.
    /// </summary>
    public partial class escode
    {
        intaface iface;
        public escodedef Definition;
        public int UniqueID;
        public List<int> Section;

        public escode(intaface iface, escodedef def, int uniqueid)
        {
            this.iface = iface;
            Definition = def;
            UniqueID = uniqueid;
            if (def != null)
            {
                Name = def.Name;
                GISname = def.GISname;
                FeatureType = def.FeatureType;
                CurrentGraphic = def.DefaultGraphic;
                CurrentPointCode = def.DefaultPointCode;
            }
            Valid = def != null;
        }

        /// <summary>
        /// A code over an existing run of nodes (a section of a graphic).
        /// </summary>
        public escode(intaface iface, escodedef def, int uniqueid, List<int> section)
            : this(iface, def, uniqueid)
        {
            Section = section;
        }

        // Coding in the field (area #16).
        public void AddSnapRoute(List<partholder> parts)
        {
            throw new NotImplementedException();
        }

        public bool processRequest_ChangeGraphic(escodetype newgraphic)
        {
            throw new NotImplementedException();
        }
    }

    public partial class graphics
    {
        /// <summary>
        /// The graphic's coordinates, one list per run of nodes.
        /// </summary>
        public List<List<coord>> Exploded()
        {
            List<List<coord>> runs = new List<List<coord>>();
            store st = global.thestore;
            foreach (KeyValuePair<List<int>, bool> run in Runs())
            {
                List<coord> cl = new List<coord>();
                foreach (int ni in run.Key) cl.Add(st.coordAtIndex(ni));
                runs.Add(cl);
            }
            return runs;
        }

        // Drawing one graphic with its style (area #14).
        public void draw(Graphics g, transform t, store st, bool highlight, bool withnodes)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// The point numbers, point codes and notes of the survey's points (store.pointsystem).
    /// Their work belongs to area #14.
    /// </summary>
    public partial class ESCode_PointSystem
    {
        public bool supportsCodePlus3Notes;
        public PointFormat currentformat = PointFormat.bookcollect_J;

        public string GetNote(int noteindex, int node)
        {
            throw new NotImplementedException();
        }

        public void PutNote(int noteindex, string note)
        {
            throw new NotImplementedException();
        }

        public void PutNotes(List<string> notes)
        {
            throw new NotImplementedException();
        }

        public string GetCode(int node)
        {
            throw new NotImplementedException();
        }

        public void PutCode(string code)
        {
            throw new NotImplementedException();
        }

        public string getdisplaystrip(int node)
        {
            throw new NotImplementedException();
        }

        public int getdisplaymaxlength()
        {
            // the longest point number of the survey
            store st = global.thestore;
            int max = 0;
            for (int i = 0; st != null && i < st.WRAP.NODE_Count; i++) max = Math.Max(max, st.NodeInfo(i).name.Length);
            return max;
        }

        public PNholder GetCurrentPointID()
        {
            throw new NotImplementedException();
        }

        public void SetCurrentPointID(PNholder id)
        {
            throw new NotImplementedException();
        }

        public bool ID_Available(PNholder id)
        {
            throw new NotImplementedException();
        }

        public PNholder getnextfreeID(bool numeric, bool set)
        {
            throw new NotImplementedException();
        }

        public void editdata()
        {
            throw new NotImplementedException();
        }
    }
}
