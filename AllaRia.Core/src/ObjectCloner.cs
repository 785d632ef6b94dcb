using System;
using System.Reflection;

namespace AllaRia.Core
{
    public class ObjectCloner
    {
        #region static

        private static ObjectCloner _instance;
        /// <summary>
        /// Created lazily on first read. The setter lets callers replace the shared instance.
        /// </summary>
        public static ObjectCloner Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ObjectCloner();
                }
                return _instance;
            }
            set { _instance = value; }
        }

        #endregion

        // Returns a replica of any protype object with the same class as
        // the prototype name. All the properties are copied if you don’t mark 
        // them NotCloneable for example.
        public object Clone(object prototype) 
        {
            // 1) Create an instance of the same class that the prototype is. Do any 
            //    required instantiation, worry about allocating storage and such.

            object newobj = CreateNewInstance(prototype.GetType());

            // 2) Copy over property values from the prototype to the new object
            CopyPropertyValuesFromPrototype(newobj, prototype);

            // Return the new cloned object that is a copy of the prototype.
            return newobj;
        }
        /// <summary>
        /// Only types with a public parameterless constructor can be cloned. For any other type the
        /// constructor lookup finds nothing and the invoke fails.
        /// </summary>
        private object CreateNewInstance(Type type)
        {
            // Call the class constructor with no parameters.
            ConstructorInfo info;
            info = type.GetConstructor(new Type[0]);
            return info.Invoke(new object[0]);
        }
        private bool IsPropertyDeepCopied(PropertyInfo property) 
        {
            // This just uses an attibute to determine if a property should be deep copied.
            Type attrType = typeof(DeepCopy);
            // Inherited DeepCopy attributes count as well.
            object[] attributes = property.GetCustomAttributes(attrType, true);

            return (attributes != null && attributes.Length > 0);
        }

        /// <summary>
        /// Read-only properties, those marked NotCloneable, and those declared on a generic type
        /// are left at the constructor's value.
        /// </summary>
        private bool ShouldCloneProperty(PropertyInfo property) 
        {
            // This decides if the property should be cloned. It examines several 
            // attributes and property information.
            return (property.CanWrite 
                && property.GetCustomAttributes(typeof(NotCloneable),true).Length == 0 
                && !property.DeclaringType.IsGenericType);
        }

        private void CopyPropertyValuesFromPrototype(object clone, object prototype)
        {
            foreach (PropertyInfo property in prototype.GetType().GetProperties() )
            {
                if (ShouldCloneProperty(property))
                {
                    if (IsPropertyDeepCopied(property))
                    {
                        object propertyvalue = property.GetValue(prototype, null);
                        // If a nested clone fails, the error is swallowed and the property keeps
                        // the new instance's default.
                        try
                        {
                            object clonedvalue = (propertyvalue != null) ? Clone(propertyvalue) : null;
                            property.SetValue(clone, clonedvalue, null);
                        }
                        catch (Exception ex)
                        {
                            ex.Message.ToString();
                        }
                    }
                    else
                    {
                        // A shallow copy, so reference values are shared between the prototype and
                        // the clone.
                        property.SetValue(clone, property.GetValue(prototype, null), null);
                    }
                }
            }
        }
    }
}
