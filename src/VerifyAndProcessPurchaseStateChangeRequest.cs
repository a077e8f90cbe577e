/*
 * Server request whose XML reply is mapped into a list of credit transactions. The constructor
 * stores the signed data and signature and installs a list mapper built around a parser for
 * transaction elements. The parser takes orderId and a notification ID from each transaction
 * element's attributes and reads the text of the success element. When the transaction element
 * ends, it builds a transaction object only if success was true.
 */
using Mono.Xml;
using System.Collections.Generic;

public class VerifyAndProcessPurchaseStateChangeRequest : TWMonoXmlObjectServiceRequest<List<CreditGoldNotePurchaseTransaction>>
{
	private static string ELEM_SUCCESS = "success";
	private static string ELEM_TRANSATION = "transaction";
	private static string ATTR_ORDER_ID = "orderId";
	/// <summary>
	/// The notification ID is accepted in this all-lowercase spelling as well as in camel case.
	/// </summary>
	private static string ATTR_NOTIFICATION_ID_L = "notificationid";
	private static string ATTR_NOTIFICATION_ID = "notificationId";
	
	private string m_signedData;
	private string m_signature;
	
	public VerifyAndProcessPurchaseStateChangeRequest(ServiceRequestContent req, string signedData, string signature) 
			: base(req)
	{
		m_signedData = signedData;
		m_signature = signature;
		var p = new CreditGoldNotePurchaseTransactionParser(ELEM_TRANSATION);
		var mapper = new GenericMonoXmlListMapper<CreditGoldNotePurchaseTransaction>(p);
		SetMapper(mapper);
	}

	public string SignedData
	{
		get { return m_signedData; }
	}
	
	public string Signature
	{
		get { return m_signature; }
	}
	
	public List<CreditGoldNotePurchaseTransaction> Transactions
	{
		get { return MappedObject; }
	}
	
	internal class CreditGoldNotePurchaseTransactionParser : GenericMonoXmlObjectMapper<CreditGoldNotePurchaseTransaction>
	{
		private string m_orderId;
		private string m_notificationId;
		private bool m_success;
		
		public CreditGoldNotePurchaseTransactionParser(string elemName) : base(elemName) {}
		
		/// <summary>
		/// Returns the parser to its empty state, with no object, null IDs and success set to
		/// false.
		/// </summary>
		public override void Reset()
		{
			CurMappedObject = null;
			m_orderId = null;
			m_notificationId = null;
			m_success = false;
		}
	
		protected override void DoSelfOnStartElement(string name, SmallXmlParser.IAttrList attrs)
		{
			if (name == ElemName) {
				for (int i=0, len=attrs.Length; i<len; i++)
				{
					string attrName = attrs.GetName(i);
					if (attrName == ATTR_ORDER_ID) {
						m_orderId = attrs.GetValue(i);
						continue;
					}
					else if (attrName == ATTR_NOTIFICATION_ID || attrName == ATTR_NOTIFICATION_ID_L) {
						m_notificationId = attrs.GetValue(i);
						continue;
					}
				}	
			}
		}
		
		protected override void DoSelfOnEndElement(string name)
		{			
			if (name == ELEM_SUCCESS) {
				m_success = TWUtils.ParseBool(GetElementContent(), false);
			}
		}
		
		protected override void OnEndObjectElement()
		{	
			// A transaction whose success is false leaves CurMappedObject null, so a built
			// transaction's Success is true.
			if (m_success)
			{
				CurMappedObject = new CreditGoldNotePurchaseTransaction(m_orderId, m_notificationId, m_success);
			}
			
			base.OnEndObjectElement();
		}
	}
}
