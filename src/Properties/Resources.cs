/*
 * Hands out the plug-in's bitmaps by name from the assembly's embedded resources. Every property
 * goes through one ResourceManager, which is made on first use and reused after that, and each
 * read is a new GetObject lookup under resourceCulture.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace Torritix.Toad.SmartGrid.Properties {
	/// <summary>
	/// The plug-in's images, read from Resources.resx.
	/// </summary>
	internal class Resources {
		private static ResourceManager resourceMan;
		/// <summary>
		/// Nothing in this class assigns it, so it stays null and GetObject falls back to the
		/// current UI culture.
		/// </summary>
		private static CultureInfo resourceCulture;

		internal static ResourceManager ResourceManager {
			get {
				if (resourceMan == null) {
					// The base name must match the embedded resources name; if the resx moves to
					// another namespace, every lookup throws MissingManifestResourceException.
					resourceMan = new ResourceManager("Torritix.Toad.SmartGrid.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static Bitmap folder16 {
			get {
				// A name missing from the resx gives null, not an error; an entry that is not an
				// image makes the cast throw.
				return (Bitmap) ResourceManager.GetObject("folder16", resourceCulture);
			}
		}

		internal static Bitmap smartgrid16 {
			get {
				return (Bitmap) ResourceManager.GetObject("smartgrid16", resourceCulture);
			}
		}

		internal static Bitmap connection16 {
			get {
				return (Bitmap) ResourceManager.GetObject("connection16", resourceCulture);
			}
		}

		internal static Bitmap database16 {
			get {
				return (Bitmap) ResourceManager.GetObject("database16", resourceCulture);
			}
		}

		internal static Bitmap schema16 {
			get {
				return (Bitmap) ResourceManager.GetObject("schema16", resourceCulture);
			}
		}

		internal static Bitmap error16 {
			get {
				return (Bitmap) ResourceManager.GetObject("error16", resourceCulture);
			}
		}

		internal static Bitmap critical16 {
			get {
				return (Bitmap) ResourceManager.GetObject("critical16", resourceCulture);
			}
		}

		internal static Bitmap information16 {
			get {
				return (Bitmap) ResourceManager.GetObject("information16", resourceCulture);
			}
		}

		internal static Bitmap normal16 {
			get {
				return (Bitmap) ResourceManager.GetObject("normal16", resourceCulture);
			}
		}

		internal static Bitmap warning16 {
			get {
				return (Bitmap) ResourceManager.GetObject("warning16", resourceCulture);
			}
		}

		internal static Bitmap empty16 {
			get {
				return (Bitmap) ResourceManager.GetObject("empty16", resourceCulture);
			}
		}

		internal static Bitmap help14 {
			get {
				return (Bitmap) ResourceManager.GetObject("help14", resourceCulture);
			}
		}

		internal static Bitmap Info48x48 {
			get {
				return (Bitmap) ResourceManager.GetObject("Info48x48", resourceCulture);
			}
		}
	}
}
