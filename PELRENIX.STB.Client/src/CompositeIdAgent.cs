using System;
using System.Collections.Generic;
using PELRENIX.STB.Messages;

namespace PELRENIX.STB.Client
{
  public class CompositeIdAgent
  {
    #region Members:

    /// <summary>
    /// Used when building keys for reports.  Contains a cache of ids with key is database+id
    /// </summary>
    private Dictionary<string, uint> _compositeIds = new Dictionary<string, uint>();
    /// <summary>
    /// Issued ids start at 3,500,000,000 and count upward, which leaves 794,967,295 ids before the
    /// uint range ends.
    /// </summary>
    private uint _nextScheduleId = 3500000000u;
    #endregion

    #region Methods:

    /// <summary>
    /// Combine the database and ut2 database id into a key
    /// </summary>
    /// <param name="database"></param>
    /// <param name="ut2DbId"></param>
    /// <returns></returns>
    public string MakeKey(string database, int ut2DbId)
    {
      // The key is the database name followed directly by the decimal id, with no separator, so
      // "Main" and 42 give "Main42".
      return database + ut2DbId;
    }

    /// <summary>
    /// Issue the next virtual schedule id for the key, incrementing _nextScheduleId by one
    /// </summary>
    public uint Create(string database, int ut2DbId)
    {
      string key = MakeKey(database, ut2DbId);
      
      // A key already in the cache is rejected rather than given a second id.
      if (_compositeIds.ContainsKey(key))
      {
        throw new InvalidOperationException(
          string.Format("CompositeIdAgent.Create: Key {0} already exists in the collection with virtual schedule id {1}.",
          key, this._compositeIds[key])
        );
      }

      if (TraceLogEx.traceSwitch.TraceVerbose) TraceLogEx.Write("CompositeIdAgent.Create: Adding key {0} ValueType {1}.", key, _nextScheduleId);

      _compositeIds.Add(key, _nextScheduleId);

      // Returns the current value, then advances it by one. In the default unchecked context, the
      // increment after 4,294,967,295 wraps to 0.
      return this._nextScheduleId++;
    }

    /// <summary>
    /// Get the composite id for the key in the cache. 
    /// If not found return 0
    /// </summary>
    /// <param name="database"></param>
    /// <param name="ut2DbId"></param>
    /// <returns></returns>
    public uint GetId(string database, int ut2DbId)
    {
      var key = MakeKey(database, ut2DbId);

      // A return of 0 means the key is not cached, because issued ids start far above 0.
      if (_compositeIds.TryGetValue(key, out uint rv))
      {
        return rv;
      }

      return 0;
    }

    /// <summary>
    /// Empty out the ids
    /// </summary>
    public void Clear()
    {
      // This empties only the cache. The id counter keeps its value.
      _compositeIds.Clear();
    }

    /// <summary>
    /// Return true if the key is in the list, false otherwise
    /// </summary>
    /// <param name="database"></param>
    /// <param name="ut2DbId"></param>
    /// <returns></returns>
    public bool ContainsKey(string database, int ut2DbId)
    {
      string key = MakeKey(database, ut2DbId);
      return _compositeIds.ContainsKey( key );
    }

    /// <summary>
    /// Get counts in the table
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      return string.Format( "CompositeIdAgent issued:{0}, next {1}", _compositeIds.Count, _nextScheduleId );
    }

    #endregion
  }
}
