/*
 * Holds one row's cell strings as a local array layered over a SharedValueRef that several rows
 * can reference. Reads try the local entry first, then the referenced row value. When the
 * referenced shared array has a non-null entry at that index, that entry is joined on after a
 * comma instead of being hidden. Writes go only to the local array, so rows that hold the same
 * SharedValueRef do not see each other's edits. ToArray applies the same layering to every index,
 * and the implicit conversion to string[] calls it.
 */
using System;

namespace Sims4TrayImporter.Dialogs.Controls
{
    internal class SharedValue
    {
        /// <summary>
        /// May be the same object held by other SharedValue instances; EnsureLength grows it for
        /// all of them at once.
        /// </summary>
        private SharedValueRef _sharedValues;
        /// <summary>
        /// Per-row overrides, null until the first write or EnsureLength; null entries fall through
        /// to the referenced values.
        /// </summary>
        private string[] _localValues;

        public SharedValue(SharedValueRef values)
        {
            _sharedValues = values;
        }

        /// <summary>
        /// Copies only the reference, not the local overrides, so the new instance starts with none
        /// of its own.
        /// </summary>
        public SharedValue(SharedValue values)
        {
            _sharedValues = values._sharedValues;
        }

        public SharedValue(params string[] values)
        {
            _sharedValues = new SharedValueRef(values);
        }
        public SharedValueRef SharedValues => _sharedValues;
        public string[] LocalValues => _localValues;

        public string this[int index]
        {
            get
            {
                // The comma join applies only when the shared array has a non-null entry in range;
                // otherwise the plain fallback at the end is returned.
                if (_sharedValues?._sharedValues != null && index < _sharedValues._sharedValues.Length && _sharedValues._sharedValues[index] != null)
                {
                    var value = _localValues?[index] ?? _sharedValues?[index];
                    if (String.IsNullOrWhiteSpace(value))
                    {
                        return _sharedValues._sharedValues[index];
                    }
                    else
                    {
                        // Example: a row value "A" and a shared entry "B" give "A,B"; an empty or
                        // whitespace row value gives just "B".
                        return $"{value},{_sharedValues._sharedValues[index]}";
                    }
                }
                return _localValues?[index] ?? _sharedValues?[index];
            }

            set
            {
                // The local array is created on first write with the referenced length, so every
                // other entry starts null and still falls through.
                if (_localValues == null && _sharedValues != null && index < _sharedValues.Length)
                {
                    _localValues = new string[_sharedValues.Length];
                }

                _localValues[index] = value;
            }
        }

        /// <summary>
        /// Example: 3 local entries and a reference of length 5 give 5.
        /// </summary>
        public int Length => Math.Max(_localValues?.Length ?? 0, _sharedValues?.Length ?? 0);

        /// <summary>
        /// Grows, and never shrinks, both the referenced object and the local array to at least
        /// newLength, keeping existing entries.
        /// </summary>
        public void EnsureLength(int newLength)
        {
            if (_sharedValues == null)
            {
                _sharedValues = new SharedValueRef(new string[newLength]);
            }
            else
            {
                _sharedValues.EnsureLength(newLength);
            }

            if (_localValues == null)
            {
                _localValues = new string[newLength];
            }
            else if (_localValues.Length < newLength)
            {
                var localValues = new string[newLength];
                _localValues.CopyTo(localValues, 0);
                _localValues = localValues;
            }
        }
        public string[] ToArray()
        {
            if (_localValues != null || _sharedValues != null)
            {
                var values = new string[Math.Max(_sharedValues?.Length ?? 0, _localValues?.Length ?? 0)];

                if (_sharedValues != null)
                {
                    // Copies the referenced per-row array only; shared entries are added by the
                    // join loop below.
                    _sharedValues._values?.CopyTo(values, 0);
                }

                if (_localValues != null && _localValues.Length > 0)
                {
                    for (var i = 0; i < _localValues.Length; i++)
                    {
                        if (_localValues[i] != null)
                        {
                            values[i] = _localValues[i];
                        }
                    }
                }

                if (_sharedValues?._sharedValues != null)
                {
                    for (var i = 0; i < _sharedValues?._sharedValues.Length; i++)
                    {
                        if (_sharedValues?._sharedValues[i] != null)
                        {
                            // Same join rule as the indexer: whitespace or null takes the shared
                            // entry alone, anything else gets ",shared" appended.
                            if (String.IsNullOrWhiteSpace(values[i]))
                            {
                                values[i] = _sharedValues?._sharedValues[i];
                            }
                            else
                            {
                                values[i] += $",{_sharedValues._sharedValues[i]}";
                            }
                        }
                    }
                }

                return values;
            }

            // With neither array present the result is an empty array, not null.
            return new string[0];
        }

        public static implicit operator string[](SharedValue sharedValue)
        {
            return sharedValue.ToArray();
        }
    }
}
