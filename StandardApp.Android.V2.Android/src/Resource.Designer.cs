#pragma warning disable 1591

// ReSharper disable once CheckNamespace
namespace StandardApp.Android.V2.Droid
{
	/// <summary>
	///  A helper class which generates (and stores) reference numbers for resources. 
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.1.111")]
	public partial class Resource
	{
		static Resource()
		{
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
	}
}
#pragma warning restore 1591
