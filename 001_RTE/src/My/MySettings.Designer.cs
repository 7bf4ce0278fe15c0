namespace RTE.My;

using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using Microsoft.VisualBasic;


[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
[EditorBrowsable(EditorBrowsableState.Advanced)]
internal sealed class MySettings : ApplicationSettingsBase
{
	private static MySettings defaultInstance = (MySettings)Synchronized(new MySettings());

	private static bool addedHandler;

	private static object addedHandlerLockObject = new object();

	[DebuggerNonUserCode()]
	public MySettings() : base()
	{
	}

	[DebuggerNonUserCode()]
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	private static void AutoSaveSettings(object sender, EventArgs e)
	{
		if (MyProject.Application.SaveMySettingsOnExit)
		{
			MySettingsProperty.Settings.Save();
		}
	}

	public static MySettings Default
	{
		get
		{
			if (!addedHandler)
			{
				lock (addedHandlerLockObject)
				{
					if (!addedHandler)
					{
						MyProject.Application.Shutdown += AutoSaveSettings;
						addedHandler = true;
					}
				}
			}
			return defaultInstance;
		}
	}
}

[HideModuleName()]
[DebuggerNonUserCode()]
[Microsoft.VisualBasic.CompilerServices.StandardModule()]
internal sealed class MySettingsProperty
{
	[global::System.ComponentModel.Design.HelpKeyword("My.Settings")]
	internal static global::RTE.My.MySettings Settings
	{
		get
		{
			return global::RTE.My.MySettings.Default;
		}
	}
}
