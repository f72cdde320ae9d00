namespace InterLayer.Core
{
    interface IGeneralObject
    {
        bool Compare(object obj);

        /// <summary>
        /// The parameter defaults to true, and passing false presumably ends loading.
        /// </summary>
        void Loading(bool loading = true);

        /// <summary>
        /// Tells whether the object has been modified after default construciton
        /// In use on all new modules behaving all they ought to
        /// </summary>
        /// <returns></returns>
        bool IsDirty();
    }
}
