/*
 * Loads the user's to-do items into ItemList, from the API when Constants.Internet is set and from
 * the local database otherwise. The constructor starts LoadTodo without awaiting it, so the page
 * can appear with an empty list that fills in once the load finishes.
 */
using Mopups.Services;
using Prism.Navigation;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using rentaLix.Helpers;
using rentaLix.LocalDataHelper;
using rentaLix.Model;
using rentaLix.ServiceConfiguration;
using AppResource = fentaTo.AppResource.AppResources;
namespace rentaLix.ViewModels
{
	public class TodoPageViewModel : ViewModelBase
	{
		private readonly LocalEnvironmentalHelper localEnvironmentalHelper;
		public ObservableCollection<DotoListModel> ItemList
		{
			get { return _ItemList; }
			set { SetProperty(ref _ItemList, value); }
		}

		private ObservableCollection<DotoListModel> _ItemList = new ObservableCollection<DotoListModel>();
		public TodoPageViewModel(INavigationService navigationService) : base(navigationService)
		{
			localEnvironmentalHelper = new LocalEnvironmentalHelper();
			LoadTodo();
		}

		public async Task LoadTodo()
		{
			try
			{
				if (Constants.Internet)
				{
					IsBusy = true;
					LoadingText = AppResource.Pleasewait;
					var result = await ApiCall.GetTodo(CommanDetails.UserID.ToString());
					IsBusy = false;
					if (result.ErrorCode == 0)
					{
						// An empty server list leaves ItemList as it was instead of replacing it
						// with the empty one.
						if (result.Data.Count != 0)
						{
							ItemList = result.Data;
						}
					}
					else
					{
						await MopupService.Instance.PushAsync(new GlobalPopUpAndLoading.AlertPop_Up(AppResource.Failed, result.ErrorMessage, null));
					}
				}
				else
				{

					var savedTodos = await localEnvironmentalHelper.GetToDoSavedList_FromLocalDB();
					if (savedTodos.Count > 0)
					{
						// Offline items are appended to the existing collection one Add at a time,
						// so bound views receive a change notification per item.
						foreach (var item in savedTodos)
						{
							ItemList.Add(item);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex.Message);
			}
		}
	}
}
