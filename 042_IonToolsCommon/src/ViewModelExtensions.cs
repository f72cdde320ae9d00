/*
 * Assigns a model to a view model and returns the view model as its own type, so the call can be
 * chained.
 */
namespace Ion.Tools.Common
{
    public static class ViewModelExtensions
    {
        public static TViewModel SetModel<TViewModel, TModel>(this TViewModel viewModel, TModel model) 
            where TViewModel : ViewModel<TModel>
            where TModel : class
        {
            viewModel.Model = model;
            return viewModel;
        }
    }
}
