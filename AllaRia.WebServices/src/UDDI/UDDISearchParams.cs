/*
 * Holds the criteria for a UDDI search and turns them into the query parts used by the Microsoft
 * UDDI API: find qualifiers, name keywords and tModel keys. BusinessProvider and WebService store
 * an empty string as null, so later checks only need to test for null. GetQualifiers and
 * GetKeywords are built locally. GetTModelKeys sends its own FindTModel request, so each call
 * makes a remote lookup.
 */
using System;
using Microsoft.Uddi.Api;

namespace AllaRia.WebServices.UDDI
{
	public class UDDISearchParams
	{
	    private string _business;
		private string _businessKey;
		private string _serviceName;
		private bool _exactMatch;
        private bool _caseSensitive;
		/// <summary>
		/// This is the only setting that starts out true. Callers must turn it off to see invalid
		/// access points.
		/// </summary>
		private bool _hideInvalid = true;
	    private string _tModelKeys;

        public string BusinessProvider
        {
            get { return _business; }
            set
            {
                _business = value;
                // An empty value becomes null, so "not set" always looks the same to readers of
                // this property.
                if (String.IsNullOrEmpty(_business)) _business = null;
            }
        }

        public string BusinessKey
        {
            get { return _businessKey; }
            set { _businessKey = value; }
        }

        public string WebService
        {
            get { return _serviceName; }
            set
            {
                _serviceName = value;
                if (String.IsNullOrEmpty(_serviceName)) _serviceName = null;
            }
        }

        public bool ExactMatch
        {
            get { return _exactMatch; }
            set { _exactMatch = value; }
        }

        public bool CaseSensitive
		{
            get { return _caseSensitive; }
            set { _caseSensitive = value; }
        }

        public bool HideInvalidAccessPoints
        {
            get { return _hideInvalid; }
            set { _hideInvalid = value; }
        }

        public string TModelKeys
        {
            get { return _tModelKeys; }
            set
            {
                _tModelKeys = value;
            }
        }

		public FindQualifierCollection GetQualifiers()
		{
			FindQualifierCollection fc = new FindQualifierCollection();
			// ExactMatch and CaseSensitive add a qualifier only when they are set. OrAllKeys is
			// always added, so several keys in a search are combined with OR.
			if (ExactMatch) fc.Add( FindQualifier.ExactNameMatch );
			if (CaseSensitive) fc.Add( FindQualifier.CaseSensitiveMatch );
		    fc.Add( FindQualifier.OrAllKeys );
            fc.Capacity = 1000;			
			return fc;
		}

	    public NameCollection GetKeywords()
	    {
	        NameCollection options = new NameCollection();

            if (!String.IsNullOrEmpty(WebService))
            {
                // The string is split on spaces and semicolons. For example, "stock quote;price"
                // gives "stock", "quote" and "price". Empty pieces, such as the one between "; "
                // in "a; b", are skipped.
                string[] parts = WebService.Split(' ', ';');
                foreach(string p in parts)
                {
                    if(!String.IsNullOrEmpty(p)) options.Add(p.Trim());
                }
            }
	        return options;
        }

	    public StringCollection GetTModelKeys()
	    {
	        StringCollection options = new StringCollection();
            
	        // The whole TModelKeys string is sent as one tModel name search and is not split. The
	        // key of each matching tModel is collected. If the send throws, the exception is
	        // dropped and the keys gathered so far are returned, which may be none.
	        if (!String.IsNullOrEmpty(TModelKeys))
	        {
	            Microsoft.Uddi.FindTModel fts = new Microsoft.Uddi.FindTModel();
                fts.FindQualifiers.Add(FindQualifier.OrAllKeys);
                fts.Name = TModelKeys;
                try
                {
                    Microsoft.Uddi.TModelList list = fts.Send();
                    foreach (Microsoft.Uddi.ServiceType.TModelInfo info in list.TModelInfos)
                    {
                        options.Add(info.TModelKey);
                    }
                }
	            catch (Exception)
	            {
	            }
            }

            return options;
        }
    }
}
