/*
 * Reads and writes properties through delegates bound to their getter and setter methods instead
 * of per-call reflection. PropertyAccessor.CreateNew picks a class accessor or, for properties
 * declared on a struct, a by-ref struct accessor, and Create caches the result per PropertyInfo.
 * PropertyAccessorCollection collects accessors for a type's public read-write instance properties
 * in a name-keyed table, numbering them in discovery order, and caches one collection per Type.
 * Callers work through IPropertyAccessor, whose object-typed SetValue tries Convert.ChangeType on
 * mismatched value types before setting.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace ProtoBuffer.Helpers.FastProperty
{
    /// <summary>
    /// Object property setter/getter
    /// </summary>
    internal sealed class PropertyAccessor : IPropertyAccessor
    {
        private readonly Func<object, object> getter;
        private readonly Action<object, object> setter;

        public PropertyAccessor(PropertyInfo propertyInfo, int index = -1)
        {
            PropertyInfo = propertyInfo;
            var getMethod = propertyInfo.GetGetMethod(true);
            var setMethod = propertyInfo.GetSetMethod(true);
            getter = (Func<object, object>)Delegate.CreateDelegate(typeof(Func<object, object>), getMethod);
            setter = (Action<object, object>)Delegate.CreateDelegate(typeof(Action<object, object>), setMethod);
            Index = index;
        }

        public PropertyInfo PropertyInfo { get; }
        public bool HasGetter => getter != null;
        public bool HasSetter => setter != null;
        public int Index { get; }

        public object GetValue(object source)
        {
            return getter(source);
        }

        public void SetValue(object source, object value)
        {
            setter(source, value);
        }

        /// <summary>
        /// Returns the cached accessor for propertyInfo and builds one on first use. The cache key
        /// is the PropertyInfo alone, so a later call with another index gets the accessor that
        /// holds the first caller's index.
        /// </summary>
        public static IPropertyAccessor Create(PropertyInfo propertyInfo, int index = -1)
        {
            IPropertyAccessor accessor;
            if (!_cache.TryGetValue(propertyInfo, out accessor))
            {
                accessor = CreateNew(propertyInfo, index);
                // Another thread may have stored an accessor between the lookup and this add;
                // TryAdd then keeps the stored one, and this caller returns the instance it built.
                _cache.TryAdd(propertyInfo, accessor);
            }
            return accessor;
        }

        /// <summary>
        /// Builds a new accessor on each call without touching the cache;
        /// PropertyAccessorCollection uses this path.
        /// </summary>
        public static IPropertyAccessor CreateNew(PropertyInfo propertyInfo, int index = -1)
        {
            Type accessorType;
            // A struct's instance accessor methods take the instance by reference, so they can
            // only bind to the by-ref delegates in PropertyAccessorStruct.
            if (propertyInfo.DeclaringType.IsValueType)
            {
                accessorType = typeof(PropertyAccessorStruct<,>);
            }
            else
            {
                accessorType = typeof(PropertyAccessor<,>);
            }

            // Closes the open generic over the declaring type and the property type, e.g. a string
            // Name on a class Person gives PropertyAccessor<Person, string>.
            accessorType = accessorType.MakeGenericType(
                propertyInfo.DeclaringType,
                propertyInfo.PropertyType);


            // Activator calls the (PropertyInfo, int) constructor; an exception thrown there
            // reaches the caller wrapped in TargetInvocationException.
            return (IPropertyAccessor)Activator.CreateInstance(accessorType, propertyInfo, index);
        }

        private static ConcurrentDictionary<PropertyInfo, IPropertyAccessor> _cache =
            new ConcurrentDictionary<PropertyInfo, IPropertyAccessor>();
    }

    /// <summary>
    /// Accessor for properties declared on reference types: the getter and setter bind as
    /// open-instance delegates that take the object as their first argument.
    /// </summary>
    internal sealed class PropertyAccessor<TObject, TValue> : IPropertyAccessor
    {
        private readonly Func<TObject, TValue> getter;
        private readonly Action<TObject, TValue> setter;

        public PropertyAccessor(PropertyInfo propertyInfo, int index = -1)
        {
            PropertyInfo = propertyInfo;
            var getMethod = propertyInfo.GetGetMethod(true);
            var setMethod = propertyInfo.GetSetMethod(true);

            // A missing accessor method leaves its delegate null, so HasGetter or HasSetter
            // reports false and calling GetValue or SetValue then throws NullReferenceException.
            if (getMethod != null) getter = (Func<TObject, TValue>)Delegate.CreateDelegate(typeof(Func<TObject, TValue>), getMethod);
            if (setMethod != null) setter = (Action<TObject, TValue>)Delegate.CreateDelegate(typeof(Action<TObject, TValue>), setMethod);

            Index = index;
        }

        public PropertyInfo PropertyInfo { get; }
        public bool HasGetter { get { return getter != null; } }
        public bool HasSetter { get { return setter != null; } }
        public int Index { get; }

        public TValue GetValue(TObject source)
        {
            return getter(source);
        }

        /// <summary>
        /// The cast throws InvalidCastException if source is not a TObject.
        /// </summary>
        object IPropertyAccessor.GetValue(object source)
        {
            return getter((TObject)source);
        }

        public void SetValue(TObject source, TValue value)
        {
            setter(source, value);
        }

        void IPropertyAccessor.SetValue(object source, object value)
        {
            try
            {
                // Only non-enum value-type properties get a conversion, e.g. a boxed long 5 set on
                // an int property becomes int 5; reference and enum values go to the cast as
                // given.
                if (!(value is TValue) && PropertyInfo.PropertyType.IsValueType && !PropertyInfo.PropertyType.IsEnum)
                    value = Convert.ChangeType(value, typeof(TValue));
            }
            catch { }
            // A failed conversion is swallowed above, so the original value reaches this cast, and
            // an incompatible value throws InvalidCastException here.
            setter((TObject)source, (TValue)value);
        }

        public static IPropertyAccessor Create(PropertyInfo propertyInfo, int index = -1)
        {
            return PropertyAccessor.Create(propertyInfo, index);
        }

        public static IPropertyAccessor CreateNew(PropertyInfo propertyInfo, int index = -1)
        {
            return PropertyAccessor.CreateNew(propertyInfo, index);
        }
    }

    /// <summary>
    /// By-ref delegate shapes that match a struct's instance setter and getter, whose hidden
    /// instance argument is passed by reference.
    /// </summary>
    internal delegate void ActionByRef<T1, in T2>(ref T1 arg1, T2 arg2) where T1 : struct;
    internal delegate TResult FuncByRef<T, out TResult>(ref T arg) where T : struct;

    /// <summary>
    /// Accessor for properties declared on structs; the typed GetValue and SetValue take the struct
    /// by ref, so SetValue changes the caller's variable.
    /// </summary>
    internal sealed class PropertyAccessorStruct<TObject, TValue> : IPropertyAccessor where TObject : struct
    {
        private FuncByRef<TObject, TValue> getter;
        private ActionByRef<TObject, TValue> setter;

        public PropertyAccessorStruct(PropertyInfo propertyInfo, int index = -1)
        {
            PropertyInfo = propertyInfo;
            var getMethod = propertyInfo.GetGetMethod(true);
            var setMethod = propertyInfo.GetSetMethod(true);

            // throwOnBindFailure is false, so a getter that cannot bind leaves getter null instead
            // of throwing; the setter bind below still throws.
            if (getMethod != null) getter = (FuncByRef<TObject, TValue>)Delegate.CreateDelegate(typeof(FuncByRef<TObject, TValue>), getMethod, false);
            if (setMethod != null) setter = (ActionByRef<TObject, TValue>)Delegate.CreateDelegate(typeof(ActionByRef<TObject, TValue>), setMethod);

            Index = index;
        }

        public PropertyInfo PropertyInfo { get; }
        public bool HasGetter { get { return getter != null; } }
        public bool HasSetter { get { return setter != null; } }
        public int Index { get; }

        public TValue GetValue(ref TObject source)
        {
            return getter(ref source);
        }

        object IPropertyAccessor.GetValue(object source)
        {
            // Unboxing copies the struct into o, and the getter reads that copy.
            TObject o = (TObject)source;
            return GetValue(ref o);
        }

        public void SetValue(ref TObject source, TValue value)
        {
            setter(ref source, value);
        }

        void IPropertyAccessor.SetValue(object source, object value)
        {
            try
            {
                // Same conversion rule as the class accessor; a failed conversion is swallowed and
                // the cast below decides.
                if (!(value is TValue) && PropertyInfo.PropertyType.IsValueType && !PropertyInfo.PropertyType.IsEnum)
                    value = Convert.ChangeType(value, typeof(TValue));
            }
            catch { }
            // Reflection sets the property on the boxed object itself, so the caller sees the change.
            PropertyInfo.SetValue(source, (TValue)value, null);
        }

        public static IPropertyAccessor Create(PropertyInfo propertyInfo, int index = -1)
        {
            return PropertyAccessor.Create(propertyInfo, index);
        }

        public static IPropertyAccessor CreateNew(PropertyInfo propertyInfo, int index = -1)
        {
            return PropertyAccessor.CreateNew(propertyInfo, index);
        }
    }

    /// <summary>
    /// Name-keyed set of accessors for one type's public instance properties that have both a
    /// public getter and a public setter, with cached and uncached factories.
    /// </summary>
    internal sealed class PropertyAccessorCollection
    {
        private Hashtable _properties = null;

        public PropertyAccessorCollection(Type type, params string[] exposedProperties)
        {
            Type = type;
            // GetProperties returns public properties, static ones included; the loop below
            // filters the static ones out.
            var properties = type.GetProperties();
            if (properties.Length != 0)
            {
                var list = new List<PropertyInfo>(properties.Length);
                // A null or empty name list selects every property; otherwise only the listed
                // names are kept, matched case-sensitively by Array.IndexOf.
                bool _asteriskOrEmpty = (exposedProperties == null || exposedProperties.Length == 0);
                for (int i = 0; i < properties.Length; i++)
                {
                    if (_asteriskOrEmpty || Array.IndexOf(exposedProperties, properties[i].Name) != -1)
                    {
                        // The lookups are public-only, so a property with a non-public or missing
                        // getter or setter is skipped, as is a static one.
                        var getMethod = properties[i].GetGetMethod(false);
                        if (getMethod == null) continue;
                        if ((getMethod.Attributes & MethodAttributes.Static) != 0) continue; // skip static properties
                        if (properties[i].GetSetMethod(false) == null) continue; // no property setter available
                        list.Add(properties[i]);
                    }
                }
                // Index is the position among kept properties, e.g. kept A, B, C get 0, 1, 2. A
                // later property with the same name replaces the earlier entry, so Count can be
                // smaller than the number kept.
                _properties = new Hashtable(list.Count);
                for (int i = 0; i < list.Count; i++)
                {
                    // CreateNew rather than Create, so these accessors bypass the per-PropertyInfo
                    // cache.
                    _properties[list[i].Name] =
                        PropertyAccessor.CreateNew(list[i], i);
                }
            }
            else
            {
                _properties = new Hashtable();
            }
        }

        public Type Type { get; private set; }

        public Hashtable Properties { get { return _properties; } }

        public int Count { get { return _properties.Count; } }

        public IPropertyAccessor GetProperty(string propertyName)
        {
            // An unknown name yields null here rather than an exception.
            return _properties[propertyName] as IPropertyAccessor;
        }

        /// <summary>
        /// Hashtable order is unspecified; use EnumeratePropertiesOrdered when order matters.
        /// </summary>
        public IEnumerable<IPropertyAccessor> EnumerateProperties()
        {
            if (_properties != null)
                foreach (DictionaryEntry property in _properties)
                    yield return property.Value as IPropertyAccessor;
        }

        public IEnumerable<IPropertyAccessor> EnumeratePropertiesOrdered()
        {
            // Sorting by MetadataToken gives the order in which the properties appear in the
            // type's metadata.
            return EnumerateProperties().OrderBy(k => k.PropertyInfo.MetadataToken);
        }

        public object GetPropertyValue(string propertyName, object source)
        {
            // Unlike TryGetPropertyValue, an unknown name here throws NullReferenceException on
            // the null accessor; the SetPropertyValue overloads behave the same.
            return (_properties[propertyName] as IPropertyAccessor).GetValue(source);
        }

        public TValue GetPropertyValue<TValue>(string propertyName, object source)
        {
            return (TValue)(_properties[propertyName] as IPropertyAccessor).GetValue(source);
        }

        public void SetPropertyValue(string propertyName, object source, object value)
        {
            (_properties[propertyName] as IPropertyAccessor).SetValue(source, value);
        }

        public void SetPropertyValue<TValue>(string propertyName, object source, TValue value)
        {
            (_properties[propertyName] as IPropertyAccessor).SetValue(source, value);
        }

        /// <summary>
        /// Returns false with a null value only for an unknown name; an exception from the getter
        /// still propagates.
        /// </summary>
        public bool TryGetPropertyValue(string propertyName, object source, out object value)
        {
            var pai = _properties[propertyName] as IPropertyAccessor;
            if (pai != null)
            {
                value = pai.GetValue(source);
                return true;
            }
            else
            {
                value = null;
                return false;
            }
        }

        public bool TryGetPropertyValue<TValue>(string propertyName, object source, out TValue value)
        {
            var pai = _properties[propertyName] as IPropertyAccessor;
            if (pai != null)
            {
                value = (TValue)pai.GetValue(source);
                return true;
            }
            else
            {
                value = default(TValue);
                return false;
            }
        }

        /// <summary>
        /// Caches one collection per Type and ignores properties after the first call, so a later
        /// call with a different name filter gets the collection built with the first filter.
        /// </summary>
        public static PropertyAccessorCollection Create(Type type, params string[] properties)
        {
            PropertyAccessorCollection accessor;
            if (!_cache.TryGetValue(type, out accessor))
            {
                accessor = new PropertyAccessorCollection(type, properties);
                _cache.TryAdd(type, accessor);
            }
            return accessor;
        }

        public static PropertyAccessorCollection Create(object o, params string[] properties)
        {
            return Create(o.GetType(), properties);
        }

        /// <summary>
        /// Create primary PropertyAccessorCollection and forget it (untracked in chache)
        /// </summary>
        public static PropertyAccessorCollection CreateNew(Type type, params string[] properties)
        {
            return new PropertyAccessorCollection(type, properties);
        }

        /// <summary>
        /// Create primary PropertyAccessorCollection and forget it (untracked in chache)
        /// </summary>
        public static PropertyAccessorCollection CreateNew(object o, params string[] properties)
        {
            return new PropertyAccessorCollection(o.GetType(), properties);
        }

        /// <summary>
        /// Empties the Type cache; collections already handed out keep working.
        /// </summary>
        public static void Clear()
        {
            if (_cache != null)
            {
                _cache.Clear();
            }
        }

        private static ConcurrentDictionary<Type, PropertyAccessorCollection> _cache =
            new ConcurrentDictionary<Type, PropertyAccessorCollection>();
    }

    /// <summary>
    /// Common shape of all accessors; Index stays -1 when no position is passed.
    /// </summary>
    internal interface IPropertyAccessor
    {
        PropertyInfo PropertyInfo { get; }
        bool HasGetter { get; }
        bool HasSetter { get; }
        int Index { get; }
        object GetValue(object source);
        void SetValue(object source, object value);
    }
}
