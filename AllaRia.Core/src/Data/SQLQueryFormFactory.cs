namespace AllaRia.Core.Data
{    
    /// <summary>
    /// Provides helper methods and properties for creating sql query forms.
    /// </summary>
    public class SQLQueryFormFactory
    {
        /// <summary>
        /// This is shared by every caller in the app domain, so assigning it changes which form all
        /// later calls create.
        /// </summary>
        private static ISQLQueryFormProvider _provider;

        /// <summary>
        /// Provides a reference to the ISQLQueryForm provider object, 
        /// responsible for creating SQL query forms.
        /// </summary>
        public static ISQLQueryFormProvider Provider
        {
            get { return SQLQueryFormFactory._provider; }
            set { SQLQueryFormFactory._provider = value; }
        }

        /// <summary>
        /// Creates instance of ISQLQueryForm.
        /// </summary>
        /// <returns>New instance of ISQLQueryForm.</returns>
        /// <remarks>
        /// If <see cref="Provider"/> property is not assigned,
        /// it returns an instance of <see cref="QueryForm"/> class.
        /// </remarks>
        public static ISQLQueryForm CreateInstance()
        {
            // Setting Provider back to null restores the built-in QueryForm default.
            if (Provider != null)
            {
                return Provider.Create();
            }
            else
            {
                return new QueryForm();
            }
        }
    }
}
