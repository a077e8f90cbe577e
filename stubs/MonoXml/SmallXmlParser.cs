// Stands in for Mono.Xml.SmallXmlParser, the small event-driven XML parser of the Mono class
// library: the calls the project makes, with the reading done by System.Xml.
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Mono.Xml
{
	public class SmallXmlParser
	{
		public interface IContentHandler
		{
			void OnStartParsing(SmallXmlParser parser);
			void OnEndParsing(SmallXmlParser parser);
			void OnStartElement(string name, IAttrList attrs);
			void OnEndElement(string name);
			void OnProcessingInstruction(string name, string text);
			void OnChars(string text);
			void OnIgnorableWhitespace(string text);
		}

		public interface IAttrList
		{
			int Length { get; }
			string GetName(int i);
			string GetValue(int i);
			string GetValue(string name);
		}

		private class AttrList : IAttrList
		{
			public readonly List<string> Names = new List<string>();
			public readonly List<string> Values = new List<string>();

			public int Length { get { return Names.Count; } }
			public string GetName(int i) { return Names[i]; }
			public string GetValue(int i) { return Values[i]; }

			public string GetValue(string name)
			{
				int i = Names.IndexOf(name);
				return i < 0 ? null : Values[i];
			}
		}

		/// <summary>
		/// Reports the document to the handler as it is read; a malformed document throws XmlException.
		/// </summary>
		public void Parse(TextReader input, IContentHandler handler)
		{
			XmlReader reader = XmlReader.Create(input);
			handler.OnStartParsing(this);
			while (reader.Read()) {
				switch (reader.NodeType) {
				case XmlNodeType.Element:
					string name = reader.Name;
					bool empty = reader.IsEmptyElement;
					AttrList attrs = new AttrList();
					while (reader.MoveToNextAttribute()) {
						attrs.Names.Add(reader.Name);
						attrs.Values.Add(reader.Value);
					}
					handler.OnStartElement(name, attrs);
					if (empty) {
						handler.OnEndElement(name);
					}
					break;
				case XmlNodeType.EndElement:
					handler.OnEndElement(reader.Name);
					break;
				case XmlNodeType.Text:
				case XmlNodeType.CDATA:
					handler.OnChars(reader.Value);
					break;
				case XmlNodeType.Whitespace:
				case XmlNodeType.SignificantWhitespace:
					handler.OnIgnorableWhitespace(reader.Value);
					break;
				case XmlNodeType.ProcessingInstruction:
					handler.OnProcessingInstruction(reader.Name, reader.Value);
					break;
				}
			}
			handler.OnEndParsing(this);
		}
	}
}
