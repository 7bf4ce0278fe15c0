/*
 * Creates one Qdsbj over the assembly's Strings resource on first use, then passes a section name
 * ("Niners", "Exceptions" or "General"), a key and arguments to its a method. GetEmbeddedResource
 * opens a manifest resource stream and builds an object of the requested type from it. LoadIcon
 * and LoadImage are typed wrappers around that.
 */
using System;

namespace Ralrinia.DevSuite.Components
{
	internal class QResources
	{
		private static Qdsbj messageManager;

		/// <summary>
		/// Every string accessor calls this first, so the manager exists before a is used.
		/// </summary>
		private static void init()
		{
			if (QResources.messageManager == null)
			{
				QResources.messageManager = new Qdsbj(typeof(QResources).Assembly, "Ralrinia.DevSuite.Components.Resources.Strings");
			}
		}

		public static string NinersString(string name, params object[] args)
		{
			QResources.init();
			return QResources.messageManager.a("Niners", name, args);
		}

		public static string ExceptionsString(string name, params object[] args)
		{
			QResources.init();
			return QResources.messageManager.a("Exceptions", name, args);
		}

		public static string String(string name, params object[] args)
		{
			QResources.init();
			return QResources.messageManager.a("General", name, args);
		}

		public static object GetEmbeddedResource(System.Type type, string name)
		{
			if (name == null)
			{
				return null;
			}
			// The name is "resource" or "resource, assembly". For example, "X.ico, Other" loads
			// Other and looks up X.ico. A name with any other comma count uses this assembly and
			// the first part.
			string[] array = name.Split(',');
			System.Reflection.Assembly assembly = null;
			if (array.Length == 2)
			{
				try
				{
					assembly = System.Reflection.Assembly.Load(array[1].Trim());
				}
				catch (System.IO.FileNotFoundException)
				{
					return null;
				}
			}
			else
			{
				assembly = typeof(QResources).Assembly;
			}
			System.IO.Stream manifestResourceStream = null;
			// Argument exceptions are swallowed, so an empty resource name falls through to the
			// null return.
			try
			{
				manifestResourceStream = assembly.GetManifestResourceStream(array[0].Trim());
			}
			catch (System.ArgumentNullException)
			{
			}
			catch (System.ArgumentException)
			{
			}
			if (manifestResourceStream != null)
			{
				// The type needs a constructor taking the stream, as Icon and Bitmap have. The
				// stream is handed over and not closed here.
				return System.Activator.CreateInstance(type, new object[]
				{
					manifestResourceStream
				});
			}
			return null;
		}

		public static System.Drawing.Icon LoadIcon(string name)
		{
			return QResources.GetEmbeddedResource(typeof(System.Drawing.Icon), name) as System.Drawing.Icon;
		}

		public static System.Drawing.Image LoadImage(string name)
		{
			return QResources.GetEmbeddedResource(typeof(System.Drawing.Bitmap), name) as System.Drawing.Image;
		}
	}
}
