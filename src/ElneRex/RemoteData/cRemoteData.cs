using System.Globalization;
using System.Xml;

namespace ElneRex.RemoteData
{
	// One remote data set: an XML file fetched by cRemoteDataManager. The format, in its plainest
	// form, is a root element holding one element per group, each holding one element per value:
	//
	// <RemoteData>
	//     <Tuning>
	//         <RunsBetweenVideoAdPreWatch>3</RunsBetweenVideoAdPreWatch>
	//         <LoanPurchaseReward>150</LoanPurchaseReward>
	//     </Tuning>
	//     <Message>
	//         <Id>1</Id>
	//         <Title>News</Title>
	//         <Text>A new character is out.</Text>
	//         <URL>https://example.com/news</URL>
	//     </Message>
	// </RemoteData>
	//
	// The root's name is free. A group is found by its element name (cRemoteVariables asks for the
	// one named by its m_RemoteDataCRCName); a value is the text of the group's child of that name.
	// The Message group is read by cRemoteDataManager.
	public class cRemoteData
	{
		public delegate void RemoteDataProcessed(cRemoteData RemoteData, string CRCName);

		/// <summary>
		/// Raised once for each set that has been fetched and parsed, with the set's name.
		/// </summary>
		public static event RemoteDataProcessed OnRemoteDataProcessed;

		private string m_Name;
		private XmlDocument m_Document;

		public cRemoteData(string Name, XmlDocument Document)
		{
			m_Name = Name;
			m_Document = Document;
		}

		/// <summary>
		/// The first element with this name anywhere in the set, or null.
		/// </summary>
		public XmlNode GetNodeFromXML(string Name)
		{
			return m_Document.GetElementsByTagName(Name)[0];
		}

		/// <summary>
		/// The whole number held by the child of Node with this name; DefaultValue when there is no
		/// node, no such child, or the text is not a whole number.
		/// </summary>
		public int GetIntFromXml(string Name, XmlNode Node, int DefaultValue)
		{
			if (Node == null || Node[Name] == null)
			{
				return DefaultValue;
			}

			int Value;
			if (int.TryParse(Node[Name].InnerText.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out Value))
			{
				return Value;
			}
			return DefaultValue;
		}

		// Tells every listener that this set is ready.
		internal void AnnounceProcessed()
		{
			if (OnRemoteDataProcessed != null)
			{
				OnRemoteDataProcessed(this, m_Name);
			}
		}
	}
}
