/*
 * Static helpers shared by the plugin. They pass a string lookup through to the plugin host, and a
 * reflection-based pair writes an object's read/write properties into a SerializationInfo and
 * reads them back. Converters unwrap SQL-style value types into plain System types and values. The
 * serializer and deserializer depend on the same naming rule, with a lowercase first letter in
 * storage and an uppercase one on the property, and on enums being stored as their names.
 */
using System;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Data.SqlTypes;
using System.Reflection;
using System.ComponentModel;
using Torritix.Toad.Interface;
using DevExpress.XtraEditors.Repository;

namespace Torritix.Toad.SmartGrid {
	public static class Global {
		#region utilities

		/// <summary>
		/// Passes the type, id and arguments unchanged to the plugin host's GetString.
		/// </summary>
		public static string GetString(Type type, string id, params object[] objs) {
			return PluginInterface.Implementation.GetString(type, id, objs);
		}
        #endregion

        public static string TemplateDirectory { get; set; }

		/// <summary>
		/// Puts values written by CustomSerializer back onto an existing object. Entries with no
		/// matching read/write property are skipped. Properties with no entry keep the value the
		/// object already has.
		/// </summary>
		public static void CustomDeserializer(object deserializeObject, SerializationInfo sinfo, StreamingContext context) {
			foreach(SerializationEntry entry in sinfo) {
				string name = entry.Name;
				// Uppercases the first character to recover the property name, so "autoRefresh"
				// becomes "AutoRefresh".
				name = name.Substring(0, 1).ToUpper() + name.Substring(1);
				PropertyInfo property = deserializeObject.GetType().GetProperty(name);
				if (property != null && property.CanRead && property.CanWrite) {
					// Primitive and DateTime properties use the typed getters, so the stored value
					// is converted to the exact property type instead of being assigned as the raw
					// entry object.
					if(property.PropertyType == typeof(bool)) {
						property.SetValue(deserializeObject, sinfo.GetBoolean(entry.Name), null);
					} else if(property.PropertyType == typeof(decimal)) {
						property.SetValue(deserializeObject, sinfo.GetDecimal(entry.Name), null);
					} else if(property.PropertyType == typeof(short)) {
						property.SetValue(deserializeObject, sinfo.GetInt16(entry.Name), null);
					} else if(property.PropertyType ==typeof(int)) {
						property.SetValue(deserializeObject, sinfo.GetInt32(entry.Name), null);
					} else if(property.PropertyType ==typeof(long)) {
						property.SetValue(deserializeObject, sinfo.GetInt64(entry.Name), null);
					} else if(property.PropertyType ==typeof(ushort)) {
						property.SetValue(deserializeObject, sinfo.GetUInt16(entry.Name), null);
					} else if(property.PropertyType ==typeof(uint)) {
						property.SetValue(deserializeObject, sinfo.GetUInt32(entry.Name), null);
					} else if(property.PropertyType ==typeof(ulong)) {
						property.SetValue(deserializeObject, sinfo.GetUInt64(entry.Name), null);
					} else if(property.PropertyType == typeof(byte)) {
						property.SetValue(deserializeObject, sinfo.GetByte(entry.Name), null);
					} else if(property.PropertyType == typeof(double)) {
						property.SetValue(deserializeObject, sinfo.GetDouble(entry.Name), null);
					} else if(property.PropertyType == typeof(DateTime)) {
						property.SetValue(deserializeObject, sinfo.GetDateTime(entry.Name), null);
                    } else if (property.PropertyType.IsSubclassOf(typeof(Enum)) && entry.Value is string) {
                        property.SetValue(deserializeObject, Enum.Parse(property.PropertyType, (string)entry.Value), null);
                    } else {
						property.SetValue(deserializeObject, entry.Value, null);
					}
				}
			}
		}

		/// <summary>
		/// Stores every public read/write property under its name with the first character
		/// lowercased, so "ShowGroups" is stored as "showGroups".
		/// </summary>
		public static void CustomSerializer(object serializeObject, SerializationInfo sinfo, StreamingContext context) {
			foreach(PropertyInfo property in serializeObject.GetType().GetProperties()) {
				if (property.CanRead && property.CanWrite) {
					string name = property.Name;
					name = name.Substring(0, 1).ToLower() + name.Substring(1);
					object value = property.GetValue(serializeObject, null);
					// A property whose value equals any of its DefaultValue attributes gets no
					// entry at all, and two nulls count as equal. For example, 10 with
					// [DefaultValue(10)] is skipped.
					object[] defaultValueAttr = property.GetCustomAttributes(typeof(DefaultValueAttribute), true);
					if (defaultValueAttr.Length > 0) {
						bool equalsDefault = false;
						foreach(DefaultValueAttribute attrib in defaultValueAttr) {
							if (attrib.Value != null && attrib.Value.Equals(value) ||
								attrib.Value == null && value == null){
								equalsDefault = true;
								break;
							}
						}
						if (equalsDefault) {
							continue;
						}
					}
					// Enums are written by name so that CustomDeserializer can use Enum.Parse on
					// them.
					sinfo.AddValue(name, value is Enum ? value.ToString() : value);
				}
			}
		}

		#region Is SQL Type

        /// <summary>
        /// A type outside the System namespace maps to the type of its Value property. This repeats
        /// while that type is also non-System and differs from the current type. A type with no
        /// Value property maps to string. For example, SqlInt32 maps to int.
        /// </summary>
        public static Type ConvertToSystemType(Type type) {
            if (type.Namespace != "System") {
                PropertyInfo propInfo = type.GetProperty("Value");
                if (propInfo != null) {
                    if (propInfo.PropertyType.Namespace != "System" && propInfo.PropertyType != type) {
                        return Global.ConvertToSystemType(propInfo.PropertyType);
                    } else {
                        return propInfo.PropertyType;
                    }
                } else {
                    return typeof(string);
                }
            } else {
                return type;
            }
        }

		/// <summary>
		/// Null and INullable values with IsNull become DBNull.Value. DBNull and System values pass
		/// through unchanged. Wrapped values are unwrapped through Value, recursively, and values
		/// with no Value property become their ToString text.
		/// </summary>
		public static object ConvertToSystemObject(object val) {
            if (val != null) {
                Type type = val.GetType();
                if (val is DBNull || type.Namespace == "System") return val;

                
                INullable inullable = val as INullable;
                if (inullable != null && inullable.IsNull) {
                    return DBNull.Value;
                } else {
                    PropertyInfo propInfo;
                    if ((propInfo = val.GetType().GetProperty("Value")) != null) {
                        try {
                            val = propInfo.GetValue(val, null);
                            if (val != null && val.GetType().Namespace != "System" && val.GetType() != type) {
                                return Global.ConvertToSystemObject(val);
                            }
                        }
                        catch (TargetInvocationException ex) {
                            if (ex.InnerException is System.NullReferenceException || ex.InnerException is System.Data.SqlTypes.SqlNullValueException) {
                                return DBNull.Value;
                            }
                            throw;
                        }
                    } else {
                        val = val.ToString();
                    }

                    if (val == null) {
                        return DBNull.Value;
                    } else {
                        return val;
                    }
                }
            } else {
                return DBNull.Value;
            }
		}
        #endregion
	}
}
