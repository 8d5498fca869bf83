// Stand-in for Mono.Android's Android.Util: the attribute set of a layout XML element.
using System.Linq;
using System.Xml.Linq;

namespace Android.Util
{
	// namespaceUri null matches an attribute of that local name in any namespace.
	public interface IAttributeSet
	{
		string GetAttributeValue(string namespaceUri, string name);
		int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue);
		bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue);
		int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue);
	}

	sealed class XmlAttributeSet : IAttributeSet
	{
		readonly XAttribute[] _attrs;

		public XmlAttributeSet(XElement element)
		{
			_attrs = element.Attributes().Where(a => !a.IsNamespaceDeclaration).ToArray();
		}

		public string GetAttributeValue(string namespaceUri, string name) => _attrs.FirstOrDefault(a => a.Name.LocalName == name && (namespaceUri == null || a.Name.NamespaceName == namespaceUri))?.Value;

		public int GetAttributeResourceValue(string namespaceUri, string attribute, int defaultValue)
		{
			var id = Runtime.ResourceIdManager.ResolveReference(GetAttributeValue(namespaceUri, attribute));
			return id != 0 ? id : defaultValue;
		}

		public bool GetAttributeBooleanValue(string namespaceUri, string attribute, bool defaultValue) => bool.TryParse(GetAttributeValue(namespaceUri, attribute), out var b) ? b : defaultValue;

		/// <summary>
		/// Hex forms such as 0x10 fall back to defaultValue here. Android's attribute sets parse
		/// them as integers.
		/// </summary>
		public int GetAttributeIntValue(string namespaceUri, string attribute, int defaultValue) => int.TryParse(GetAttributeValue(namespaceUri, attribute), out var i) ? i : defaultValue;
	}
}
