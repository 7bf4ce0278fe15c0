namespace RTE.My.Resources;

using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;


[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[HideModuleName]
[DebuggerNonUserCode]
[StandardModule]
internal sealed class Resources
{
	private static System.Resources.ResourceManager _resourceMan;

	private static System.Globalization.CultureInfo _resourceCulture;

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static System.Resources.ResourceManager ResourceManager
	{
		get
		{
			if (object.ReferenceEquals(_resourceMan, null))
			{
				_resourceMan = new System.Resources.ResourceManager("RTE.Resources", typeof(Resources).Assembly);
			}

			return _resourceMan;
		}
	}

	[EditorBrowsable(EditorBrowsableState.Advanced)]
	internal static System.Globalization.CultureInfo Culture
	{
		get
		{
			return _resourceCulture;
		}

		set
		{
			_resourceCulture = value;
		}
	}
}
