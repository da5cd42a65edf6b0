using System;
using System.Collections.Generic;

namespace penmapcore.net
{
    /// <summary>
    /// What the survey knows of one node beyond its coordinate: its point number (name), code,
    /// how it was got (method), when, and whether it was deleted.
    /// </summary>
    public class nodeinfo
    {
        readonly nodedata d;
        readonly int index;

        public nodeinfo(nodedata d, int index)
        {
            this.d = d;
            this.index = index;
        }

        // the point number and code are the store's (nodedata, saved with the survey); a node
        // never numbered shows index + 1
        public string name { get { return d.id != "" ? d.id : (index + 1).ToString(); } set { d.id = value; } }
        public string code { get { return d.code; } set { d.code = value; } }
        public string method { get { return d.method; } set { d.method = value; } }
        public DateTime time { get { return d.time; } set { d.time = value; } }
        public bool deleted { get { return d.deleted; } set { d.deleted = value; } }
    }

    public partial class escode
    {
        /// <summary>
        /// The nodes placed into the code so far, in order.
        /// </summary>
        public List<int> Placed = new List<int>();
    }

    /// <summary>
    /// The store's node details, kept by node index; and adding named nodes and graphics.
    /// </summary>
    public partial class store
    {
        /// <summary>
        /// The details of node index; a node never named is numbered index + 1.
        /// </summary>
        public nodeinfo NodeInfo(int index)
        {
            return new nodeinfo(WRAP.NODE_Data(index), index);
        }

        /// <summary>
        /// True for a valid node that is not deleted.
        /// </summary>
        public bool IsLiveNode(int index)
        {
            return IsValidNodeIndex(index) && !NodeInfo(index).deleted;
        }

        /// <summary>
        /// Adds a node with its details; free for a point, not free for a vertex of a graphic. The
        /// survey has changed, as by a measured point.
        /// </summary>
        public int AddNamedNode(coord c, string name, string code, string method, bool free)
        {
            int index = WRAP.NODE_Add(c, free);
            nodeinfo ni = NodeInfo(index);
            if (name != null && name.Length > 0) ni.name = name;
            ni.code = code == null ? "" : code;
            ni.method = method == null ? "" : method;
            ni.time = DateTime.Now;
            Record(surveyfile.NodeLine(this, index));
            modified();
            return index;
        }

        /// <summary>
        /// Adds a line (or, with id area, a closed area) through new nodes at coords, on the named
        /// layer (made when the survey lacks it). Returns the graphic's index.
        /// </summary>
        public int AddGraphicOfCoords(graphic id, List<coord> coords, string layername, string method)
        {
            graphics g = new graphics();
            g.id = id;
            SetGraphicLayer(g, layername);
            foreach (coord c in coords) g.nodes.Add(AddNamedNode(c, "", "", method, false));
            return AddGraphic(g);
        }

        /// <summary>
        /// Puts g on the named layer, adding the layer to the survey when it has none of that name.
        /// </summary>
        public void SetGraphicLayer(graphics g, string layername)
        {
            if (layername == null) layername = "";
            g.layerindex = EnsureLayer(layername);
            g.layer = layers[g.layerindex];
        }

        /// <summary>
        /// The nodes that are points (free, live), in index order.
        /// </summary>
        public List<int> PointNodes()
        {
            List<int> list = new List<int>();
            for (int i = 0; i < WRAP.NODE_Count; i++)
            {
                if (WRAP.NODE_IsFree(i) && IsLiveNode(i)) list.Add(i);
            }
            return list;
        }

        /// <summary>
        /// The indices of the graphics that are valid.
        /// </summary>
        public List<int> LiveGraphics()
        {
            List<int> list = new List<int>();
            for (int i = 0; i < WRAP.GFX_ListCount; i++)
            {
                graphics g = WRAP.GFX_GetData(i);
                if (g != null && g.valid) list.Add(i);
            }
            return list;
        }

        /// <summary>
        /// The coordinates of a node run.
        /// </summary>
        public List<coord> CoordsOf(List<int> nodes)
        {
            List<coord> list = new List<coord>();
            foreach (int ni in nodes) list.Add(coordAtIndex(ni));
            return list;
        }
    }
}
