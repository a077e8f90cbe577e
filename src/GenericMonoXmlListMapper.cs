using System.Collections.Generic;

using Mono.Xml;

using UnityEngine;

/// <summary>
/// Maps an element to a list: each child element named like the item mapper's element is handed
/// to the item mapper, and the items it maps are added in document order; invalid ones are left out.
/// </summary>
public class GenericMonoXmlListMapper<T> : GenericMonoXmlObjectMapper<List<T>> where T : class
{
	private GenericMonoXmlObjectMapper<T> m_itemMapper;

	public GenericMonoXmlListMapper(GenericMonoXmlObjectMapper<T> itemMapper) : this(null, itemMapper)
	{
	}

	public GenericMonoXmlListMapper(string elemName, GenericMonoXmlObjectMapper<T> itemMapper) : base(elemName)
	{
		m_itemMapper = itemMapper;
		m_itemMapper.MappingSucceeded += OnItemMappingSucceeded;
		m_itemMapper.MappingFailed += OnItemMappingFailed;
	}

	protected override void DoSelfOnStartElement(string name, SmallXmlParser.IAttrList attrs)
	{
		if (name == m_itemMapper.ElemName)
		{
			m_itemMapper.Reset();
			ActivateHandlerWithElement(m_itemMapper, name, attrs);
		}
	}

	private void OnItemMappingSucceeded(object sender, T item)
	{
		CurMappedObject.Add(item);
		SetSelfActiveHandler();
	}

	private void OnItemMappingFailed(object sender, string error)
	{
		Debug.LogWarning(GetType() + ": item left out: " + error);
		SetSelfActiveHandler();
	}
}
