using System;
using System.CodeDom;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.Services.Description;

namespace AllaRia.WebServices.ProxyGen
{
    /// <summary>
    /// This class is a WSDL extension that, when called to process, will attempt
    /// to set comments in the proxy class code equal to the &lt;documentation&gt;
    /// tags in the WSDL.
    /// </summary>
    public class CommentExtractorExtension
    {
        /// <summary>
        /// This method takes a given namespace from the codedom, then follows a process
        /// to extract type and methods to compare to the original WSDL, adding 
        /// comments to the code where applicable and using the <see cref="DescriptionAttribute"/>
        /// where enabled and allowable.
        /// </summary>
        /// <param name="cns">The CodeNamespace, typically from the <see cref="ProxyGenerator"/>'s
        /// proxy code.</param>
        /// <param name="sd">The <see cref="ServiceDescription"/> of the WSDL file being
        /// analyzed.</param>
        /// <param name="addDescAttribute">Setting this flag will cause a <see cref="DescriptionAttribute"/>
        /// to be added at the Method/Function level, if possible.</param>
        public void Process(CodeNamespace cns, ServiceDescription sd, bool addDescAttribute)
        {
            CodeTypeDeclaration type;
            Dictionary<string, CodeTypeMember> members;
            PortType pt;
            CodeTypeMember member;
            
            foreach (CodeTypeDeclaration codetype in cns.Types)
            {
                type = codetype;
                members = GetMemberHash(type);

                foreach (PortType pthandle in sd.PortTypes)
                {
                    pt = pthandle;
                    if (pt.Name.EndsWith("Soap"))
                    {
                        foreach (Operation op in pt.Operations)
                        {
                            // Operations with no or blank documentation are skipped, so no empty
                            // summary or attribute is produced.
                            if (op.Documentation != null && op.Documentation.Trim().Length > 0)
                            {
                                if (members.ContainsKey(GetHashKey(op)))
                                {
                                    member = members[GetHashKey(op)];

                                    // The documentation text goes in unescaped, so markup
                                    // characters in it end up inside the generated summary as they
                                    // are.
                                    CodeCommentStatement comment =
                                        new CodeCommentStatement(
                                            string.Format("<summary>{0}</summary>",
                                                op.Documentation));
                                    comment.Comment.DocComment = true;
                                    // Inserted at index 0 so the summary comes before any comments
                                    // the member already carries.
                                    member.Comments.Insert(0, comment);

                                    // Every type in the namespace is checked against every
                                    // operation, so matching methods on more than one type each
                                    // get the comment and attribute.
                                    if (addDescAttribute)
                                    {
                                        CodeTypeReference tRef =
                                            new CodeTypeReference(typeof (DescriptionAttribute));
                                        CodeAttributeArgument[] args = new CodeAttributeArgument[1];
                                        args[0] =
                                            new CodeAttributeArgument(new CodePrimitiveExpression(
                                                                          op.Documentation));

                                        CodeAttributeDeclaration attr =
                                            new CodeAttributeDeclaration(tRef, args);

                                        member.CustomAttributes.Add(attr);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A dictionary type collection that will be used to make a quick 
        /// reference to a given <see cref="CodeTypeMember"/>.
        /// </summary>
        /// <param name="type">A CodeDom <see cref="CodeTypeDeclaration"/>.</param>
        /// <returns>A <see cref="Dictionary"/> keyed by a string that uniquely 
        /// defines the given <see cref="CodeTypeMember"/> within the given <see cref="CodeTypeDeclaration"/>.</returns>
        protected Dictionary<string, CodeTypeMember> GetMemberHash(CodeTypeDeclaration type)
        {
            Dictionary<string, CodeTypeMember> ret = new Dictionary<string, CodeTypeMember>();
            foreach (CodeTypeMember ctm in type.Members)
            {
                // Only methods are indexed; if two methods share a key, the last one wins.
                if (ctm is CodeMemberMethod)
                {
                    ret[GetHashKey(ctm)] = ctm;
                }
            }
            return ret;
        }

        /// <summary>
        /// Gets the unique hash key that decribes the given
        /// <see cref="CodeTypeMember"/>.
        /// </summary>
        /// <param name="member">A <see cref="CodeTypeMember"/>.</param>
        /// <returns>A unique string of information about the given <see cref="CodeTypeMember"/>.</returns>
        protected string GetHashKey(CodeTypeMember member)
        {
            string requestElementName = string.Empty;

            foreach (CodeAttributeDeclaration cad in member.CustomAttributes)
            {
                foreach (CodeAttributeArgument arg in cad.Arguments)
                {
                    // A method with no RequestElementName argument keys as "Name|", which matches
                    // an operation only if its input message name is empty.
                    if (arg.Name == "RequestElementName" &&
                        arg.Value is CodePrimitiveExpression)
                    {
                        requestElementName =
                            ((CodePrimitiveExpression) arg.Value).Value.ToString();
                        break;
                    }
                }
            }

            return string.Format("{0}|{1}",member.Name, requestElementName);
        }


        /// <summary>
        /// Gets the unique hash key that decribes the given
        /// <see cref="Operation"/>.
        /// </summary>
        /// <param name="op">A WSDL <see cref="Operation"/>.</param>
        /// <returns>A unique string of information about the given <see cref="Operation"/>.</returns>
        protected string GetHashKey(Operation op)
        {
            // The input message name takes the place of the generated method's RequestElementName,
            // so overloads with the same operation name get different keys, such as "Add|AddInt"
            // and "Add|AddDouble".
            string requestElementName = op.Messages.Input.Name;

            return string.Format("{0}|{1}", op.Name, requestElementName);
        }
    }
}
