/// <summary>
/// Wraps the purchaseAvatarPack service call and maps its XML reply into a payload holding whether
/// the purchase went through, the currency used and the new balance. Success combines the request's
/// error flag with that payload, so callers check one property.
/// </summary>
public class PurchaseAvatarPackRequest : TWMonoXmlObjectServiceRequest<TWServiceResponse<PurchaseAvatarPackResponseXml>>
{
	public PurchaseAvatarPackRequest(ServiceRequestContent req) : base( req )
	{
		SetMapper(new PurchaseAvatarPackResponseParser());
	}

	public bool Success
	{
		get
		{
			// Requires no error, a mapped reply and a payload with Purchased true; any missing
			// piece reads as a failure.
			if (IsError || MappedObject == null) return false;
			var resp = MappedObject.Payload;
			return resp != null && resp.Purchased;
		}
	}

	//============================ Nested Types ==========================//
	
	internal class PurchaseAvatarPackResponseParser : GenericMonoXmlObjectMapper<TWServiceResponse<PurchaseAvatarPackResponseXml>>
	{
		static readonly string ELEM_PURCHASED = "purchased";
		static readonly string ATTR_VALUE = "value";
		static readonly string ATTR_CURRENCY = "currency";
        private const string SilverStars = "silver stars";
        private const string GoldNotes = "gold notes";
		
		protected override void DoSelfOnStartElement(string name, Mono.Xml.SmallXmlParser.IAttrList attrs)
		{
			if (name == ELEM_PURCHASED)
			{
				var purchaseResponse = CurMappedObject.Payload;

				for (int i=0, count=attrs.Length; i < count; i++)
				{
					var attrN = attrs.GetName(i);
					// The value attribute holds the new balance; anything that doesn't parse
					// becomes 0.
					if (attrN == ATTR_VALUE)
						purchaseResponse.NewBalance = TWUtils.ParseInt(attrs.GetValue(i), 0);
					else if (attrN == ATTR_CURRENCY)
					{
						var currency = attrs.GetValue(i);
						// Only an exact match selects SilverStars; any other currency value,
						// including an empty one, becomes GoldNotes.
						if (currency == SilverStars)
                            purchaseResponse.CurrencyType = ItemPurchaseCurrency.SilverStars;
						else 
                            purchaseResponse.CurrencyType = ItemPurchaseCurrency.GoldNotes;

					}
				}
			}
		}
		
		/// <summary>
		/// Purchased comes from the element's text, read once the element closes.
		/// </summary>
		protected override void DoSelfOnEndElement(string name)
		{
			if (name == ELEM_PURCHASED)
				CurMappedObject.Payload.Purchased = TWUtils.ParseBool(GetElementContent());
		}
	}
}
