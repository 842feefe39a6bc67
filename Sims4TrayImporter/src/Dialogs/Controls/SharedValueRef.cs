/*
 * Pairs a per-row string array with a second, shared string array indexed the same way, and serves
 * as the reference that SharedValue instances layer over. A non-null per-row entry overrides the
 * shared entry at the same index when read, copied or flattened. The constructor fills only the
 * per-row array; EnsureLength creates or grows both.
 */
using System;

namespace Sims4TrayImporter.Dialogs.Controls
{
    internal class SharedValueRef
    {
        /// <summary>
        /// Internal so SharedValue can read the per-row array directly, without the shared-array
        /// fallback.
        /// </summary>
        internal string[] _values;
        /// <summary>
        /// Read directly by SharedValue, which joins these entries onto its own values.
        /// </summary>
        internal string[] _sharedValues;

        public SharedValueRef(params string[] values)
        {
            _values = values;
        }

        public string[] Values => _values;
        public string[] SharedValue => _sharedValues;

        public string this[int index]
        {
            get
            {
                // A null per-row array, or a null entry in it, falls back to the shared array.
                return _values?[index] ?? _sharedValues?[index];
            }

            set
            {
                // Created on first write with the shared array's length, so every other entry
                // stays null and keeps falling back.
                if (_values == null && _sharedValues != null && index < _sharedValues.Length)
                {
                    _values = new string[_sharedValues.Length];
                }

                _values[index] = value;
            }
        }

        /// <summary>
        /// Example: 2 per-row entries and 4 shared entries give 4.
        /// </summary>
        public int Length => Math.Max(_values?.Length ?? 0, _sharedValues?.Length ?? 0);

        /// <summary>
        /// Each array is created at newLength if null, or copied into a larger one if shorter;
        /// neither is ever shrunk.
        /// </summary>
        public void EnsureLength(int newLength)
        {
            if (_values == null)
            {
                _values = new string[newLength];
            }
            else if (_values.Length < newLength)
            {
                var values = new string[newLength];
                _values.CopyTo(values, 0);
                _values = values;
            }

            if (_sharedValues == null)
            {
                _sharedValues = new string[newLength];
            }
            else if (_sharedValues.Length < newLength)
            {
                var sharedValues = new string[newLength];
                _sharedValues.CopyTo(sharedValues, 0);
                _sharedValues = sharedValues;
            }
        }

        public void CopyTo(Array array, int index)
        {
            // Both arrays start at the same index; non-null per-row entries replace the shared
            // ones in the target.
            _sharedValues?.CopyTo(array, index);
            if (_values != null)
            {
                for (var i = 0; i < _values.Length; i++)
                {
                    // A null per-row entry is still written where the shared array has no entry at
                    // that position, leaving null in the target.
                    if (_values[i] != null || _sharedValues == null || i >= _sharedValues.Length)
                    {
                        array.SetValue(_values[i], index + i);
                    }
                }
            }
        }

        public string[] ToArray()
        {
            if (_values != null || _sharedValues != null)
            {
                // Example: shared ["a","b","c"] with per-row [null,"x"] gives ["a","x","c"].
                var values = new string[Math.Max(_sharedValues?.Length ?? 0, _values?.Length ?? 0)];

                if (_sharedValues != null && _sharedValues.Length > 0)
                {
                    _sharedValues.CopyTo(values, 0);
                }

                if (_values != null && _values.Length > 0)
                {
                    for (var i = 0; i < _values.Length; i++)
                    {
                        if (_values[i] != null)
                        {
                            values[i] = _values[i];
                        }
                    }
                }

                return values;
            }

            // With both arrays null the result is an empty array, not null.
            return new string[0];
        }
    }
}
