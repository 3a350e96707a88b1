/*
 * Page whose constructor here only loads the layout defined in XAML.
 */
using rentaLix.ViewModels;
using fentaTo;
using rentaLix.Model;
using rentaLix.Helpers;
using rentaLix.ServiceConfiguration;
using Newtonsoft.Json;
using System.Net.Http.Headers;



namespace rentaLix.Views;


public partial class MessageSupportPage
{


    public MessageSupportPage()
    {
        InitializeComponent();

    }

    

}
