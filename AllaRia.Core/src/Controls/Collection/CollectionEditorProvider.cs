namespace AllaRia.Core.Controls.Collection
{
    /// <summary>
    /// Provides an access to default implementation of 
    /// <see cref="ICustomCollectionEditor"/> component.
    /// </summary>
    [System.Serializable]
    public class CollectionEditorProvider : ICollectionEditorProvider
    {
        /// <summary>
        /// This is one provider for the whole app domain, replaceable through Instance.
        /// </summary>
        private static ICollectionEditorProvider _instance;

        /// <summary>
        /// Gets or sets a global <see cref="ICollectionEditorProvider"/> reference
        /// that provides creation of <see cref="ICustomCollectionEditor"/> objects.
        /// </summary>
        public static ICollectionEditorProvider Instance
        {
            get
            {
                // The default is created lazily on first read. Assigning null makes the next read
                // recreate it, so the getter never returns null.
                if (_instance == null)
                {
                    _instance = new CollectionEditorProvider();
                }

                return _instance;
            }
            set
            {
                _instance = value;
            }
        }

        /// <summary>
        /// Creates <see cref="ICustomCollectionEditor"/> object.
        /// </summary>
        /// <returns>New instance of <see cref="ICustomCollectionEditor"/> component.</returns>
        public ICustomCollectionEditor Create()
        {
            // Each call returns a separate editor, and none is cached.
            return new CustomCollectionEditor();
        }
    }
}
