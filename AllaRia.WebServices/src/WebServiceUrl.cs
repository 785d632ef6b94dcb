namespace AllaRia.WebServices
{
    using System;
    using AllaRia.Core;

    /// <summary>
    /// Web service URL container.
    /// </summary>
    [Serializable]
    public class WebServiceUrl : BaseNamedObject
    {
        private string _url;
        public string Url
        {
            get { return _url; }
            set { _url = value; }
        }

        /// <summary>
        /// The parameterless constructor leaves Url null; it is kept for serialization.
        /// </summary>
        public WebServiceUrl() : base() { }

        public WebServiceUrl(string url, string name)
        {
            Url = url;
            Name = name;
        }

        public override string FullName
        {
            // Puts Name and Url on separate lines with a Windows line break, so a display must
            // allow two lines; a null Url leaves the second line empty.
            get { return string.Format("{0}\r\n{1}", Name, Url); }
        }
    } // class WebServiceUrl

    /// <summary>
    /// Web service URL container list.
    /// </summary>
    [Serializable]
    public class WebServiceUrlList : NamedObjectList<WebServiceUrl>
    {
    } // class WebServiceUrlList
}
