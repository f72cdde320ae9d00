namespace Ion.Tools.Common
{
    /// <summary>
    /// Bindable object that presents a model.
    /// </summary>
    public abstract class ViewModel<TModel> : BindableObject where TModel : class
    {
        private TModel model;

        public TModel Model
        {
            get => model;
            set
            {
                model = value;
                OnPropertyChanged();
            }
        }
    }
}
