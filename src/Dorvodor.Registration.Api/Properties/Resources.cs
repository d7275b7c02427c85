using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Dorvodor.Registration.Api.Properties
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[CompilerGenerated]
	[DebuggerNonUserCode]
	internal sealed class Resources
	{
		[DebuggerNonUserCode]
		internal Resources()
		{
		}

		private static ResourceManager resourceManager;

		private static CultureInfo resourceCulture;
	}
}
