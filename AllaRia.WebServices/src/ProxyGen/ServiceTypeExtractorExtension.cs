using System;
using System.Collections.Generic;
using System.CodeDom;

namespace AllaRia.WebServices.ProxyGen
{
	/// <summary>
	/// Marks every class and structure in a generated proxy namespace as designer-expandable and
	/// lists each class carrying a WebServiceBindingAttribute as a service.
	/// </summary>
	public class ServiceTypeExtractorExtension
	{
		public List<ProxyWSDLServiceInfo> Process(CodeNamespace cns)
		{
			List<ProxyWSDLServiceInfo> res = new List<ProxyWSDLServiceInfo>();

			foreach (CodeTypeDeclaration t in cns.Types)
			{
				if (t.IsClass || t.IsStruct)
				{
					// Add the ExpandableObjectConverter override into
					// structures and classes. This allows the graphical
					// designer to expand them.
					CodeTypeReference expConvReference = new CodeTypeReference(typeof(System.ComponentModel.ExpandableObjectConverter));
					CodeTypeOfExpression expConvTypeOfExpression = new CodeTypeOfExpression(expConvReference);
					CodeAttributeArgument[] attArgs = new CodeAttributeArgument[] { new CodeAttributeArgument(expConvTypeOfExpression) };
					CodeAttributeDeclaration decl = new CodeAttributeDeclaration("TypeConverter", attArgs);
					t.CustomAttributes.Add(decl);
				}

				if (t.IsClass)
				{
					foreach (CodeAttributeDeclaration att in t.CustomAttributes)
					{
						// A substring test, so both "WebServiceBinding" and fully qualified
						// attribute names match; the first match records the class once and ends
						// the attribute scan.
						if (att.Name.IndexOf("WebServiceBindingAttribute") >= 0)
						{
							string serviceName = string.Format("{0}.{1}", cns.Name, t.Name);
							string serviceUrl = null;
							foreach (CodeTypeMember member in t.Members)
							{
								if (member is CodeMemberMethod)
								{
									CodeMemberMethod mmeth = (CodeMemberMethod)member;
									// An exact type check skips static constructors
									// (CodeTypeConstructor), which also derive from
									// CodeMemberMethod.
									if (mmeth.GetType() == typeof(CodeConstructor))
									{
										// Statements in this constructor that are not
										// assignments are skipped.
										foreach (CodeStatement codeStat in mmeth.Statements)
										{
											CodeAssignStatement stat = codeStat as CodeAssignStatement;
											if (stat == null)
												continue;
											if (stat.Left.GetType() == typeof(CodePropertyReferenceExpression))
											{
												// SERVICE REFERENCE FOUND.
												CodePropertyReferenceExpression propref = (CodePropertyReferenceExpression)stat.Left;
												// The right side is cast only after the name is
												// checked, so only the Url assignment is read.
												if (propref.PropertyName.ToUpper() == "URL")
												{
													CodePrimitiveExpression primexp = (CodePrimitiveExpression)stat.Right;
													serviceUrl = primexp.Value.ToString();
													break;
												}
											}
										}
										// Must check first constructor only, because the second one
										// is rarely used.
										break;
									}
								}
							}
							// Added even when no Url assignment was found, leaving serviceUrl
							// null.
							res.Add(new ProxyWSDLServiceInfo(serviceName, serviceUrl));
							break;
						}
					}
				}
			}

			return res;
		}
	}
}
