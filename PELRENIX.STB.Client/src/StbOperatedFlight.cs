/*
 * Pairs a flight DataRow with a deleteBy time value given at construction, exposes both read-only,
 * and formats chosen columns of the row into a single line of text.
 */
using System;
using System.Data;
using System.Text;

using PELRENIX.STB.Utilities;

namespace PELRENIX.STB.Client
{
    public sealed class StbOperatedFlight
    {
        #region Fields
        private long _deleteByAbsTime;
        private DataRow _record;
        #endregion

        #region Properties
        public long deleteByAbsTime
        {
            get { return _deleteByAbsTime; }
        }

        public DataRow record
        {
            get { return _record; }
        }
        #endregion

        #region Constructor
        public StbOperatedFlight(DataRow record, long deleteBy)
        {
            _record = record;
            _deleteByAbsTime = deleteBy;
        }
        #endregion

        #region Specialized To String Method
        public override String ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Columns 2, 15, 5, 0, 18, 1 and 17 are written in that order, each followed by one
            // space, so the result ends with a space; a DBNull column appends as empty text, and a
            // row with fewer than 19 columns throws.
            sb.Append(_record[2]);
            sb.Append(" ");
            sb.Append(_record[15]);
            sb.Append(" ");
            sb.Append(_record[5]);
            sb.Append(" ");
            sb.Append(_record[0]);
            sb.Append(" ");
            sb.Append(_record[18]);
            sb.Append(" ");
            sb.Append(_record[1]);
            sb.Append(" ");
            sb.Append(_record[17]);
            sb.Append(" ");
            return sb.ToString();
        }
        #endregion
    }
}
