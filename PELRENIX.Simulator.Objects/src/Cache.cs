/*
 * Base for the caches. It holds the hit, miss and deletion counters, exposed read-only, and the
 * _index table that derived caches consult to locate records in a backing store.
 * BACKING_STORE_INDEX records the offset and length of one serialised record.
 */
using System;
using System.Collections;

namespace PELRENIX.Simulator.Objects
{
    public class Cache
    {
        #region Backing Store structure
        /// <summary>
        /// Serializable so that a table of these entries can itself be serialised and written out
        /// as a store's index.
        /// </summary>
        [Serializable]
        public struct BACKING_STORE_INDEX
        {
            private int _offset;
            private int _length;

            public int Offset
            {
                get { return _offset; }
            }

            public int Length
            {
                get { return _length; }
            }

            public BACKING_STORE_INDEX(int offset, int length)
            {
                _offset = offset;
                _length = length;
            }
        }
        #endregion

        #region Accessors and Mutators
        public uint CacheHits
        {
            get { return _cacheHits; }
        }

        public uint CacheMisses
        {
            get { return _cacheMisses; }
        }

        public uint CacheDeletions
        {
            get { return _cacheDeletions; }
        }
        #endregion

        #region Constructors
        public Cache(){}
        #endregion Constructors

        #region Private Data
        protected Hashtable _index;
        protected uint _cacheHits = 0;
        protected uint _cacheMisses = 0;
        protected uint _cacheDeletions = 0;
        #endregion
    }
}
