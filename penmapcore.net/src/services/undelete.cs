using System;
using System.Collections.Generic;

namespace penmapcore.net
{
  /// <summary>
  /// The undo queue of deletions. Whoever deletes something (a node, a point) adds the action
  /// that puts it back; UndeleteLastItem runs the latest one. The point manager offers undo while
  /// Count is above zero, and the queue is cleared when the manager closes.
  /// </summary>
  public static class undelete
  {
    static readonly List<Action> items = new List<Action>();

    public static int Count
    {
      get { lock (items) { return items.Count; } }
    }

    /// <summary>
    /// Queues the action that undoes one deletion.
    /// </summary>
    public static void Add(Action restore)
    {
      lock (items) { items.Add(restore); }
    }

    /// <summary>
    /// Puts back the latest deletion and drops it from the queue; nothing when the queue is empty.
    /// </summary>
    public static void UndeleteLastItem()
    {
      Action restore;
      lock (items)
      {
        if (items.Count == 0) return;
        restore = items[items.Count - 1];
        items.RemoveAt(items.Count - 1);
      }
      restore();
    }

    public static void clear()
    {
      lock (items) { items.Clear(); }
    }
  }
}
