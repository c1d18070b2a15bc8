/*
 * Exposes the embedded page assets as static properties, each looked up by name in one shared
 * ResourceManager on every read. Callers get bitmaps, style and script text, and font bytes
 * without opening the resx themselves.
 */
using System.Drawing;
using System.Resources;

namespace LUD.Properties
{
	// The page assets of Resources.resx (files under src/Resources), read by listing.
	internal class Resources
	{
		/// <summary>
		/// The base name must match the resource name compiled into this assembly; if it does not,
		/// the first getter call throws MissingManifestResourceException.
		/// </summary>
		private static readonly ResourceManager manager = new ResourceManager("LUD.Properties.Resources", typeof(Resources).Assembly);

		/// <summary>
		/// If the name is absent, GetObject returns null and the cast passes null through. An entry
		/// of another type makes the cast throw InvalidCastException.
		/// </summary>
		internal static Bitmap currentDir { get { return (Bitmap)manager.GetObject("currentDir"); } }
		internal static Bitmap depOn { get { return (Bitmap)manager.GetObject("depOn"); } }
		internal static Bitmap depOff { get { return (Bitmap)manager.GetObject("depOff"); } }
		internal static Bitmap dir { get { return (Bitmap)manager.GetObject("dir"); } }
		internal static Bitmap dirOpen { get { return (Bitmap)manager.GetObject("dirOpen"); } }
		internal static Bitmap file { get { return (Bitmap)manager.GetObject("file"); } }
		internal static Bitmap top { get { return (Bitmap)manager.GetObject("top"); } }
		internal static string style { get { return manager.GetString("style"); } }
		internal static string print { get { return manager.GetString("print"); } }
		internal static string javascript { get { return manager.GetString("javascript"); } }
		internal static string material_icons { get { return manager.GetString("material_icons"); } }
		internal static byte[] MaterialIcons_Regular { get { return (byte[])manager.GetObject("MaterialIcons_Regular"); } }
		internal static byte[] MaterialIcons_Regular1 { get { return (byte[])manager.GetObject("MaterialIcons_Regular1"); } }
		internal static byte[] MaterialIcons_Regular2 { get { return (byte[])manager.GetObject("MaterialIcons_Regular2"); } }
		internal static byte[] MaterialIcons_Regular3 { get { return (byte[])manager.GetObject("MaterialIcons_Regular3"); } }
	}
}
