using System;
using CommonAppBaseNetStandard;
using CommonAppBaseNetStandard.Helpers;
using CommonAppBaseNetStandard.UI;
using SimpleInjector;
using StandardAppBase.NetStandard.ViewModels;

namespace StandardAppBase.NetStandard
{
	public class App : AbstractAppBase
	{
		public App(IClientSpecificParameters clientSpecificParameters, Action<Container> registerAction)
			: base(clientSpecificParameters, registerAction)
		{
			MainPage = DependencyInjectorBase.CreateInstance<IStandardAppPageFactory>().CreateMainPage();
		}
	}
}
