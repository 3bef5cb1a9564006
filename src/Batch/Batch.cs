/*
 * Holds tolerant LitJson readers that return a caller-supplied default instead of throwing, and
 * plain data holders: Application, CodeErrorInfo, the Item base with Feature and Resource, and
 * UserProfile. Properties with protected setters are filled by constructors or subclasses. The
 * readers wrap each lookup in try/catch, so any exception from indexing or casting becomes the
 * default value.
 */
using LitJson;
using System;
using System.Collections.Generic;

namespace Batch
{
	namespace Internal
	{
		internal static class JsonDataExtensions
		{
			/// <summary>
			/// Strings come back unchanged, while arrays and objects give the default. Other values
			/// are returned as their ToString text, so a numeric 5 reads as "5".
			/// </summary>
			public static string GetString(this JsonData jsonData, string key, string defaultValue)
			{
				try
				{
					JsonData value = jsonData[key];
					return value.IsString
						? (string)value
						: value.IsArray || value.IsObject
							? defaultValue
							: value.ToString();
				}
				catch
				{
					return defaultValue;
				}
			}

			/// <summary>
			/// The explicit cast throws when the stored value cannot be read as an int, and that
			/// exception falls through to the default.
			/// </summary>
			public static int GetInt(this JsonData jsonData, string key, int defaultValue)
			{
				try
				{
					return (int)jsonData[key];
				}
				catch
				{
					return defaultValue;
				}
			}

			/// <summary>
			/// If reading as a long throws, the value is read as an int and widened. For example, a
			/// stored int 42 returns 42L, and only when both reads fail is the default returned.
			/// </summary>
			public static long GetLong(this JsonData jsonData, string key, long defaultValue)
			{
				try
				{
					return (long)jsonData[key];
				}
				catch
				{
					try
					{
						int value = (int)jsonData[key];
						return Convert.ToInt64(value);
					}
					catch
					{
						return defaultValue;
					}
				}
			}

			public static bool GetBool(this JsonData jsonData, string key, bool defaultValue)
			{
				try
				{
					return (bool)jsonData[key];
				}
				catch
				{
					return defaultValue;
				}
			}

			/// <summary>
			/// Casting to object makes this a plain reference null check. A lookup that throws
			/// counts as the key being absent.
			/// </summary>
			public static bool HasKey(this JsonData jsonData, string key)
			{
				try
				{
					return (object)jsonData[key] != null;
				}
				catch
				{
					return false;
				}
			}
		}
	}

	public class Application
	{
		public Application() { }

		/// <summary>
		/// Only one property receives value and the other stays null. When value is non-null,
		/// exactly one of HasScheme or HasBundleId is true.
		/// </summary>
		public Application(string value, bool isScheme)
		{
			if (isScheme)
			{
				this.Scheme = value;
			}
			else
			{
				this.BundleId = value;
			}
		}

		// Bundle ID/Package name of the application
		public string BundleId { get; protected set; }

		// Scheme of the application
		public string Scheme { get; protected set; }

		public bool HasScheme()
		{
			return this.Scheme != null;
		}

		public bool HasBundleId()
		{
			return this.BundleId != null;
		}
	}

	public class CodeErrorInfo
	{
		public CodeErrorInfo() { }

		/// <summary>
		/// When no list is passed, MissingApplications stays null. HasMissingApplications treats
		/// null and an empty list alike.
		/// </summary>
		public CodeErrorInfo(CodeErrorInfoType type, List<Application> MissingApplications = null)
		{
			Type = type;
			if(MissingApplications != null)
			{
				this.MissingApplications = MissingApplications;
			}
		}

		public CodeErrorInfoType Type { get; protected set; }

		public List<Application> MissingApplications { get; protected set; }

		public bool HasMissingApplications()
		{
			return MissingApplications != null && MissingApplications.Count > 0;
		}
	}

	public class Feature : Item
	{
		public Feature() : base() { }

		public Feature(string reference, string bundleRef, string value, long ttl) : base(reference, bundleRef)
		{
			this.Value = value;
			this.Ttl = ttl;
		}

		//The value of the feature
		public string Value { get; protected set; }
		//The time to live of the feature
		public long Ttl { get; protected set; }

		public bool HasValue()
		{
			return this.Value != null;
		}

		/// <summary>
		/// A zero or negative Ttl means the feature never expires. For example, Ttl 0 gives true
		/// and Ttl 3600 gives false.
		/// </summary>
		public bool IsLifetime()
		{
			return this.Ttl <= 0;
		}
	}

	public class Item
	{
		public Item() { }

		/// <summary>
		/// Reference is required here, but bundleRef may be null, which makes IsInBundle false. The
		/// parameterless constructor leaves Reference null.
		/// </summary>
		public Item(string reference, string bundleRef)
		{
			if (reference == null)
			{
				throw new ArgumentNullException();
			}
			this.Reference = reference;
			this.BundleReference = bundleRef;
		}

		//The id of the item
		public string Reference { get; protected set; }
		//The optional bundle id of the item
		public string BundleReference { get; protected set; }

		public bool IsInBundle()
		{
			return this.BundleReference != null;
		}
	}

	public class Resource : Item
	{
		public Resource() : base() { }

		public Resource(string reference, string bundleRef, int quantity) : base(reference, bundleRef)
		{
			this.Quantity = quantity;
		}

		//The quantity of this resource
		public int Quantity { get; protected set; }
	}

	public class UserProfile
	{
		public UserProfile()
		{

		}
		// Represents the Batch custom user identifier.
		public virtual string CustomUserID { get; set; }

		// Represents the application language.
		// This must use the ISO 639-1 language code http://www.loc.gov/standards/iso639-2/php/code_list.php
		public virtual string ApplicationLanguage { get; set; }

		// Represents the application region.
		// This must use the ISO 3166-1 region code http://www.maxmind.com/download/geoip/misc/region_codes.csv
		public virtual string ApplicationRegion { get; set; }
	}
}
