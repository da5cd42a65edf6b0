/*
 * Defines the plain data types the list button uses. PM_SectionItems builds a two-level tree:
 * every constructor marks a level-1 entry as a section, and AddItem collects child entries in
 * Level2. PM_ListButtonItem holds one item with its ID and level and writes them on one line.
 * PM_ListButtonEventArgs passes a chosen ID and text to SelectedIndexChanged handlers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DalroRo
{
  public class PM_ListButtonItem
  {
    public string Item = "";
    public int ID;
    public int Level;

    public PM_ListButtonItem(string item, int id, int level)
    {
      Item = item;
      ID = id;
      Level = level;
    }
    public override string ToString()
    {
      // Wraps only the item text in brackets, so Item "Red", ID 4 and Level 2 give "(Red);4;2".
      return ("(" + Item + ");" + ID.ToString() + ";" + Level.ToString());
    }
    
  }

  public class PM_SectionItems
  {
    public string Name = "";
    public int ID = -1;
    public long FilePosition = -1;
    public byte Level = 0; // Level 1 or 2 in database
    public bool IsSection = false;
    public List<PM_SectionItems> Level2;
    public object Tag = null;
    //
    public PM_SectionItems(string name, long fileposition, int id)
    {
      // This overload always builds a top-level section, whatever the caller intends.
      Level = 1;
      Name = name;
      IsSection = true;
      FilePosition = fileposition;
      ID = id;
      if (Level2 != null) Level2.Clear();
    }
    public PM_SectionItems(byte level, string name, long fileposition, int id)
    {
      Level = level;
      Name = name;
      // Only level 1 counts as a section, so any other level, including 0 or 3, makes a child
      // entry.
      if (Level == 1) IsSection = true; else IsSection = false;
      FilePosition = fileposition;
      ID = id;
      if (Level2 != null) Level2.Clear();
    }
    public PM_SectionItems(byte level,int id, string name, object tag)
    {
      // This overload sets no file position, so FilePosition keeps its -1 default.
      Level = level;
      Name = name;
      ID = id;
      Tag = tag;
      if (Level == 1) IsSection = true; else IsSection = false;
      if (Level2 != null) Level2.Clear();
    }
    /// <summary>
    /// Add item to PM_Section's Level2 list
    /// </summary>
    /// <param name="item">Item to add</param>
    public void AddItem(PM_SectionItems item)
    {
      // Level2 is created on the first add, so an entry without children keeps Level2 null.
      // SelectedSection checks for null before it walks the list.
      if (Level2 == null)
      {
        Level2 = new List<PM_SectionItems>();
      }
      Level2.Add(item);
    }
  }

  public class PM_ListButtonEventArgs : EventArgs
  {
    private int an_int;
    private string a_string = "";

    public PM_ListButtonEventArgs(int theint, string thestring)
    {
      an_int = theint;
      a_string = thestring;
    }
    /// <summary>
    /// Carries the chosen entry's ID, not its position in the list.
    /// </summary>
    public int NewIndex
    {
      get { return an_int; }
    }
    public string NewText
    {
      get { return a_string; }
    }
  }
}
