namespace Manager.Database.Autotests
{
    /// <summary>
    /// Набор объектов, которые были скопированы для дальнейшей вставки
    /// </summary>
    public static class AutotestClipboard
    {
        
        /// <summary>
        /// One shared slot for the whole process: each assignment replaces the previous copy, and
        /// readers must check the object's type before pasting.
        /// </summary>
        private static object clipboardData;

        /// <summary>
        /// Данные в буфере обмена
        /// </summary>
        public static object ClipboardData {
            get { return clipboardData; }
            set { clipboardData = value; }
        }
    }
}
