/*
 * Makes a list of PropertySpec entries look like real properties to TypeDescriptor and the
 * PropertyGrid, without storing any values. Each GetProperties call builds a fresh
 * PropertySpecDescriptor for each spec, adding category, description, editor and converter
 * attributes; the editor and converter types are found by name through FindType. Reading a
 * property raises the bag's GetValue event with the spec's default value already filled in, so the
 * handler may replace it. Writing raises SetValue and then the descriptor's ValueChanged. Callers
 * fill Properties and hook both events before the bag is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace AllaRia.Core
{
	/// <summary>
	/// One property shown by a PropertyBag. EditorTypeName and ConverterTypeName are type names
	/// (full or assembly-qualified) of the UITypeEditor and TypeConverter to use.
	/// </summary>
	public class PropertySpec
	{
		private string _name;
		private Type _type;
		private Type _optionalType;
		private string _category;
		private string _description;
		private object _defaultValue;
		private string _editorTypeName;
		private string _converterTypeName;

		/// <summary>
		/// PropertyType is fixed here; OptionalType, EditorTypeName and ConverterTypeName stay null
		/// until assigned, and a null one adds nothing to the descriptor.
		/// </summary>
		public PropertySpec(string name, Type type, string category, string description, object defaultValue)
		{
			_name = name;
			_type = type;
			_category = category;
			_description = description;
			_defaultValue = defaultValue;
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public Type PropertyType
		{
			get { return _type; }
		}

		/// <summary>
		/// When set, the grid shows the property as this type instead of the one given at
		/// construction.
		/// </summary>
		public Type OptionalType
		{
			get { return _optionalType; }
			set { _optionalType = value; }
		}

		public string Category
		{
			get { return _category; }
			set { _category = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public object DefaultValue
		{
			get { return _defaultValue; }
			set { _defaultValue = value; }
		}

		public string EditorTypeName
		{
			get { return _editorTypeName; }
			set { _editorTypeName = value; }
		}

		public string ConverterTypeName
		{
			get { return _converterTypeName; }
			set { _converterTypeName = value; }
		}
	}

	/// <summary>
	/// Property carried by the events of a PropertyBag; a GetValue handler sets Value, a SetValue
	/// handler reads it.
	/// </summary>
	public class PropertySpecEventArgs : EventArgs
	{
		private PropertySpec _property;
		private object _value;

		public PropertySpecEventArgs(PropertySpec property, object value)
		{
			_property = property;
			_value = value;
		}

		public PropertySpec Property
		{
			get { return _property; }
		}

		public object Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}

	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);

	/// <summary>
	/// An object whose properties are the PropertySpecs in Properties, as seen by a PropertyGrid or
	/// TypeDescriptor. Values are not stored: they are read through GetValue (the default value when
	/// no handler sets one) and written through SetValue.
	/// </summary>
	public class PropertyBag : ICustomTypeDescriptor
	{
		/// <summary>
		/// The order of this list is the order of the descriptors, and its first entry is the
		/// default property.
		/// </summary>
		private List<PropertySpec> _properties = new List<PropertySpec>();

		public event PropertySpecEventHandler GetValue;
		public event PropertySpecEventHandler SetValue;

		public PropertyBag()
		{
		}

		public List<PropertySpec> Properties
		{
			get { return _properties; }
		}

		protected virtual void OnGetValue(PropertySpecEventArgs e)
		{
			// With no GetValue handler, a read returns the spec's default value; with no SetValue
			// handler, a written value is dropped.
			if (GetValue != null)
				GetValue(this, e);
		}

		protected virtual void OnSetValue(PropertySpecEventArgs e)
		{
			if (SetValue != null)
				SetValue(this, e);
		}

		/// <summary>
		/// Finds a type by full or assembly-qualified name, looking through the loaded assemblies
		/// when Type.GetType does not know it.
		/// </summary>
		private static Type FindType(string typeName)
		{
			// A null or empty name gives null, so no editor or converter attribute is added.
			if (string.IsNullOrEmpty(typeName)) return null;
			Type t = Type.GetType(typeName);
			if (t != null) return t;
			// Type.GetType without an assembly-qualified name only searches the calling assembly
			// and mscorlib, so every loaded assembly is tried in turn and the first match wins; an
			// unknown name quietly yields null.
			foreach (System.Reflection.Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
			{
				t = asm.GetType(typeName);
				if (t != null) return t;
			}
			return null;
		}

		#region Property descriptor

		private class PropertySpecDescriptor : PropertyDescriptor
		{
			private PropertyBag _bag;
			private PropertySpec _spec;
			private Type _type;

			public PropertySpecDescriptor(PropertySpec spec, PropertyBag bag, Attribute[] attrs)
				: base(spec.Name, attrs)
			{
				_bag = bag;
				_spec = spec;
				// If neither OptionalType nor PropertyType is set, the property is shown as
				// object.
				_type = spec.OptionalType ?? spec.PropertyType ?? typeof(object);
				// A by-reference parameter type (e.g. String&) is shown as its element type.
				if (_type.IsByRef) _type = _type.GetElementType();
			}

			public override Type ComponentType
			{
				get { return typeof(PropertyBag); }
			}

			public override bool IsReadOnly
			{
				// GetProperties never adds a ReadOnlyAttribute, so the descriptors it builds
				// report false here.
				get { return Attributes.Matches(ReadOnlyAttribute.Yes); }
			}

			public override Type PropertyType
			{
				get { return _type; }
			}

			public override bool CanResetValue(object component)
			{
				// A null default means the value can never be reset; otherwise it can be reset
				// when it differs, e.g. default 5 and a handler returning 7 gives true.
				if (_spec.DefaultValue == null) return false;
				return !_spec.DefaultValue.Equals(GetValue(component));
			}

			public override object GetValue(object component)
			{
				// The default is put in first, so it is what comes back when no handler changes
				// Value.
				PropertySpecEventArgs e = new PropertySpecEventArgs(_spec, _spec.DefaultValue);
				_bag.OnGetValue(e);
				return e.Value;
			}

			public override void ResetValue(object component)
			{
				// Reset goes through SetValue, so the SetValue handler sees the default and
				// ValueChanged is raised as for any edit.
				SetValue(component, _spec.DefaultValue);
			}

			public override void SetValue(object component, object value)
			{
				PropertySpecEventArgs e = new PropertySpecEventArgs(_spec, value);
				_bag.OnSetValue(e);
				// ValueChanged is raised after the handler has run, so listeners that read back
				// the value get the new one.
				OnValueChanged(component, EventArgs.Empty);
			}

			public override bool ShouldSerializeValue(object component)
			{
				object val = GetValue(component);
				// With a null default, any non-null value is worth serializing.
				if (_spec.DefaultValue == null) return val != null;
				return !_spec.DefaultValue.Equals(val);
			}
		}

		#endregion

		#region ICustomTypeDescriptor

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, true);
		}

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			// An empty bag has no default property; otherwise it is the descriptor found by the
			// first spec's name.
			return _properties.Count > 0 ? GetProperties()[_properties[0].Name] : null;
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, attributes, true);
		}

		public PropertyDescriptorCollection GetProperties()
		{
			// The attribute filter is not applied by the overload below, so every spec is
			// returned.
			return GetProperties(new Attribute[0]);
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			// Descriptors and attribute lists are rebuilt on each call, so FindType runs again for
			// each spec and later edits to a spec take effect on the next call.
			List<PropertyDescriptor> props = new List<PropertyDescriptor>();
			foreach (PropertySpec spec in _properties)
			{
				List<Attribute> attrs = new List<Attribute>();
				if (spec.Category != null)
					attrs.Add(new CategoryAttribute(spec.Category));
				if (spec.Description != null)
					attrs.Add(new DescriptionAttribute(spec.Description));
				Type editor = FindType(spec.EditorTypeName);
				if (editor != null)
					attrs.Add(new EditorAttribute(editor, typeof(UITypeEditor)));
				Type converter = FindType(spec.ConverterTypeName);
				if (converter != null)
					attrs.Add(new TypeConverterAttribute(converter));
				props.Add(new PropertySpecDescriptor(spec, this, attrs.ToArray()));
			}
			return new PropertyDescriptorCollection(props.ToArray());
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// The descriptors ignore the component they are given, so the bag itself is returned
			// as owner.
			return this;
		}

		#endregion
	}
}
