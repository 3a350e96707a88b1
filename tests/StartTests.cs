/*
 * Checks that the first window is the one-time login page with its view model and, with nothing
 * saved, moves on to the sign-in page.
 */
using rentaLix.ViewModels;
using rentaLix.Views;
using Xunit;

namespace fentaTo.Tests;

public class StartTests
{
    [Fact]
    public void WindowOpensOnOneTimeLoginPageAndWithNothingSavedGoesOnToSignIn()
    {
        using var app = new TestApp();

        Assert.IsType<OneTimeLoginPage>(app.Phone.FirstPage);
        Assert.IsType<OneTimeLoginViewModel>(app.Phone.FirstPage.BindingContext);
        Assert.StartsWith("page OneTimeLoginPage", app.Phone.FirstScreen);
        Assert.StartsWith("page LoginPage", app.Screen());
        Assert.IsType<LoginPageViewModel>(app.Page.BindingContext);
    }
}
