using System;
using System.CodeDom;
using System.Net;

namespace AllaRia.WebServices.ProxyGen
{
    /// <summary>
    /// The purpose of this class is to create and inject a "overridden"
    /// method into a given <see cref="CodeTypeDeclaration"/>.
    /// By creating this "overridden method" we are required to inject hard-coded
    /// things into the code (namely, injecting the security keys/SOAP headers).
    /// </summary>
    /// <remarks>While this is possibly not the most elegant way of doing this,
    /// it's probably the most flexible. As long as we expect all security info to
    /// be carried in SOAP headers, then this seems to do the trick.
    /// 
    /// If we need something more drastic, we use the same idea, we just essentially
    /// define an entirely different method here.
    /// </remarks>
    public class SecurityHeaderExtension
    {
        /// <summary>
        /// This method processes the given <see cref="CodeNamespace"/> based on 
        /// the user settings in the <see cref="ProxyCreateParams"/>.
        /// </summary>
        /// <param name="cns">The <see cref="CodeNamespace"/> that all types are
        /// contained within.</param>
        /// <param name="options">A <see cref="ProxyCreateParams"/> object describing
        /// the user's desired options for this extension.</param>
        public void Process(CodeNamespace cns, ProxyCreateParams options)
        {
            // Nothing is injected unless the user asked for extra security headers.
            if (!options.AddExtraSecurityHeaders) return;

            CodeTypeDeclaration ctd;
            foreach (CodeTypeDeclaration codetype in cns.Types)
            {
                ctd = codetype;
                if (ctd.IsClass)
                {
                    // Every class carrying a WebServiceBindingAttribute gets the override; the
                    // name is matched as a substring, so the short and full attribute names both
                    // count.
                    foreach (CodeAttributeDeclaration cad in ctd.CustomAttributes)
                    {
                        if (cad.Name.IndexOf("WebServiceBindingAttribute") >= 0)
                        {
                            CodeTypeDeclaration cl = ctd;
                            if (cl != null)
                            {
                                CodeMemberMethod method = CreateOverriddenWebRequest(options);
                                // One method is added for each matching attribute, so a class with
                                // two binding attributes would get two GetWebRequest members.
                                if(method != null) cl.Members.Add(method);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates a <see cref="CodeMemberMethod"/> that overrides the "default"
        /// <code>GetWebRequest</code> method.
        /// </summary>
        /// <param name="options">A <see cref="ProxyCreateParams"/> object describing
        /// the user's desired options for this extension.</param>
        /// <returns>A <see cref="CodeMemberMethod"/> that overrides the WebRequest
        /// functionality of ASP.Net, with the security header code from the options
        /// as its body.</returns>
        public CodeMemberMethod CreateOverriddenWebRequest(ProxyCreateParams options)
        {
            CodeMemberMethod cmm = new CodeMemberMethod();
            // Protected override, matching the GetWebRequest(Uri) the generated proxy's base class
            // offers to subclasses.
            cmm.Attributes = (MemberAttributes.Family | MemberAttributes.Override);
            cmm.Comments.Add(new CodeCommentStatement(new CodeComment("Overridden to allow for inclusion of custom security headers.")));
            cmm.Name = "GetWebRequest";
            cmm.ReturnType = new CodeTypeReference(typeof(WebRequest));

            cmm.Parameters.Add(
                    new CodeParameterDeclarationExpression(typeof(Uri), "uri")
                );

            // The user's code is pasted in as the whole body unchecked; it has to return a
            // WebRequest built from "uri", or the generated proxy will not compile.
            CodeSnippetStatement createHeaders = new CodeSnippetStatement(options.SecurityHeaderCodeToInject);

            cmm.Statements.Add(createHeaders);

            return cmm;
        }
    }
}
