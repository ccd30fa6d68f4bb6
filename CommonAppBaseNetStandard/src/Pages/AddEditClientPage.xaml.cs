/*
 * Page code-behind that hands its view model to the base page, builds the controls declared in
 * XAML, and on each appearance moves focus to the name entry when that entry is judged empty.
 */
namespace CommonAppBaseNetStandard.Pages {
    using System.CodeDom.Compiler;
    using System.Diagnostics.CodeAnalysis;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Runtime.Versioning;
    using System.Xml.Serialization;
    using Simple.OData.Client;
    using SimpleInjector;
    using Xamarin.Forms.Xaml;
    using CommonAppBaseNetStandard.Pages;
    using CommonAppBaseNetStandard.ViewModels;
    using CommonAppBaseNetStandard.Extensions;
    using FluentValidation;
    using Plugin.Connectivity;
    using SQLite;
    using Xamarin.Forms;
    using Newtonsoft.Json;
    using System.Net.Http;
    using PCLStorage;
    using CommonAppBaseNetStandard.Localization;
    using SQLiteNetExtensions.Attributes;
    using CommonAppBaseNetStandard.Custom;
    
    
    public partial class AddEditClientPage : MVVMContentPage {
        
        public AddEditClientPage(PageViewModel viewModel) : 
                base(viewModel) {
            // InitializeComponent creates the named controls, including ClientNameEntry, which
            // OnAppearing reads later.
            this.InitializeComponent();
        }
        
        protected override void OnAppearing() {
            base.OnAppearing();
            // Focus moves only when IsNothing reports the text empty, so a page opened with a name
            // already filled leaves focus alone.
            if (this.ClientNameEntry.Text.IsNothing()) {
                this.ClientNameEntry.Focus();
            }
        }
    }
}
