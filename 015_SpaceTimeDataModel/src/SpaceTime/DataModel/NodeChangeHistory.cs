/*
 * Keeps a running log of property and edge changes made to one node, then condenses it into a
 * summary when asked. The record methods only append (name, kind) entries. PopChangeHistorySummary
 * reduces each log so a name appears once with its net effect, copies the result into ChangeImpl
 * arrays and empties the log. A global change overrides the detail: that call returns null, and
 * the log is still flushed, so each call reports only what happened since the one before.
 */
using System;
using System.Collections;

using SpaceTime.DataModel;

namespace SpaceTime.DataModel
{
	public 	class NodeChangeHistory
	{
    private String _nodeName;
    /// <summary>
    /// Set by GlobalNodeChange and cleared only by FlushHistory; while it is true the per-item logs
    /// are ignored.
    /// </summary>
    private bool _globalChangeOccured;

    private ArrayList _edgeChangeHist;
    private ArrayList _propChangeHist;

    /// <summary>
    /// Change kinds stored in each entry and passed unchanged to ChangeImpl as its change type.
    /// </summary>
    private static readonly int ADDED = 0;
    private static readonly int REMOVED = 1;
    private static readonly int MODIFIED = 2;

    public NodeChangeHistory(String nodeName) {
      _nodeName = nodeName;
      _globalChangeOccured = false;
      _edgeChangeHist = new ArrayList();
      _propChangeHist = new ArrayList();
    }

    public void PropertyAdded(String name) {
      _propChangeHist.Add(new _Change(name, ADDED));
    }
    public void PropertyRemoved(String name) {
      _propChangeHist.Add(new _Change(name, REMOVED));
    }
    public void PropertyModified(String name) {
      _propChangeHist.Add(new _Change(name, MODIFIED));
    }

    public void EdgeAdded(String name) {
      _edgeChangeHist.Add(new _Change(name, ADDED));
    }
    public void EdgeRemoved(String name) {
      _edgeChangeHist.Add(new _Change(name, REMOVED));
    }
    public void EdgeModified(String name) {
      _edgeChangeHist.Add(new _Change(name, MODIFIED));
    }

    public void GlobalNodeChange() {
      _globalChangeOccured = true;
    }

    public NodeChangeSummary PopChangeHistorySummary() {
      NodeChangeSummary summary = null;
      if (! _globalChangeOccured) {
        summary = new NodeChangeSummaryImpl();
        ArrayList edgeChanges = ProcessChangesList(_edgeChangeHist);
        // The arrays are created only when there is at least one net change, so an empty or fully
        // cancelled log leaves the summary's fields as the summary constructor left them.
        if (edgeChanges.Count != 0) {
          summary._edgesChanged = new ChangeImpl[edgeChanges.Count];
          for (int i = 0; i < edgeChanges.Count; i++) {
            _Change ch = (_Change)edgeChanges[i];
            summary._edgesChanged[i] = new ChangeImpl(ch.id, ch.changeType);
          }
        }
        ArrayList propChanges = ProcessChangesList(_propChangeHist);
        if (propChanges.Count != 0) {
          summary._propertiesChanged = new ChangeImpl[propChanges.Count];
          for (int i = 0; i < propChanges.Count; i++) {
            _Change ch = (_Change)propChanges[i];
            summary._propertiesChanged[i] = new ChangeImpl(ch.id, ch.changeType);
          }
        }
      }
      FlushHistory();
      return summary;
    }

    private void FlushHistory() {
      _globalChangeOccured = false;
      _propChangeHist.Clear();
      _edgeChangeHist.Clear();
    }
    /// <summary>
    /// Folds a log into one net change per name, in log order. Removed then Added becomes Modified,
    /// and Added then Removed cancels out. Added then Modified stays Added, and Modified then
    /// Removed becomes Removed. Any other pair keeps the earlier kind. Example: Added, Removed,
    /// Added for "x" gives Added, because the cancel drops "x" and the last entry starts over. The
    /// output order follows Hashtable enumeration, not the log.
    /// </summary>
    private ArrayList ProcessChangesList(ArrayList changes) {
      Hashtable changedIds = new Hashtable();
      for (int i = 0; i < changes.Count; i++) {
        _Change nextChange = (_Change) changes[i];
        if (changedIds[nextChange.id] == null) {
          changedIds[nextChange.id] = nextChange.changeType;
        } else {
          int prevChange = (int) changedIds[nextChange.id];
          if (prevChange == REMOVED && nextChange.changeType == ADDED) {
            changedIds[nextChange.id] = MODIFIED;
          } else if (prevChange == ADDED && nextChange.changeType == REMOVED) {
            changedIds.Remove(nextChange.id);
          } else if (prevChange == ADDED && nextChange.changeType == MODIFIED) {
            changedIds[nextChange.id] = ADDED;
          } else if (prevChange == MODIFIED && nextChange.changeType == REMOVED) {
            changedIds[nextChange.id] = REMOVED;
          }
        }
      }
      ArrayList processedChanges = new ArrayList();
      IDictionaryEnumerator it = changedIds.GetEnumerator();
      while (it.MoveNext()) {
        processedChanges.Add(new _Change((String)it.Key, (int)it.Value));
      }
      return processedChanges;
    }

    private class _Change {
      public String id;
      public int changeType;
      public _Change(String id, int changeType) {
        this.id = id;
        this.changeType = changeType;
      }
    }

  }

  /// <summary>
  /// Wraps a name and a change kind in the type that the summary arrays hold, by assigning the
  /// inherited fields directly.
  /// </summary>
  public class ChangeImpl : Change {
    public ChangeImpl(String sourceId, int changeType) {
      _sourceId = sourceId;
      _changeType = changeType;
    }
  }

  public class NodeChangeSummaryImpl : NodeChangeSummary {
    public NodeChangeSummaryImpl() {}
  }

}
