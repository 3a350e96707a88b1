/*
 * Page whose constructor here only loads its XAML-defined layout.
 */
using System.Net.Mail;
using rentaLix.Model;
using fentaTo.AppResource;

namespace rentaLix.Views;


public partial class MessageDetailPage
{




    public MessageDetailPage()
    {
        InitializeComponent();

       
    }
   
     
}
