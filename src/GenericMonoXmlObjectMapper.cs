using System;
using System.Text;

using Mono.Xml;

/// <summary>
/// Maps one XML element and its children to an object as the parser reads them. A nested element
/// can be handed to a child mapper, which gets every event until its element ends and its owner
/// takes control back with SetSelfActiveHandler. Without an element name, the first element seen
/// names the object.
/// </summary>
public abstract class GenericMonoXmlObjectMapper<T> : SmallXmlParser.IContentHandler where T : class
{
	public delegate T NewMappedObjectDelegate();
	public delegate void MappingSucceededHandler(object sender, T mappedObject);
	public delegate void MappingFailedHandler(object sender, string error);

	/// <summary>
	/// Raised when the object's element ends and the object is valid.
	/// </summary>
	public event MappingSucceededHandler MappingSucceeded;
	public event MappingFailedHandler MappingFailed;

	private NewMappedObjectDelegate m_newMappedObject;
	private SmallXmlParser.IContentHandler m_activeHandler;
	private StringBuilder m_content = new StringBuilder();

	public GenericMonoXmlObjectMapper() : this(null)
	{
	}

	public GenericMonoXmlObjectMapper(string elemName) : this(elemName, null)
	{
	}

	public GenericMonoXmlObjectMapper(string elemName, NewMappedObjectDelegate newMappedObject)
	{
		ElemName = elemName;
		m_newMappedObject = newMappedObject;
		m_activeHandler = this;
	}

	public string ElemName { get; protected set; }

	protected T CurMappedObject { get; set; }

	/// <summary>
	/// Starts a new object, from the delegate if one was given, else from T's parameterless
	/// constructor. Called when parsing starts, and by an owning mapper before each element it
	/// hands over.
	/// </summary>
	public virtual void Reset()
	{
		CurMappedObject = m_newMappedObject != null ? m_newMappedObject() : Activator.CreateInstance<T>();
	}

	public virtual bool IsMappedObectValid(out string error)
	{
		error = CurMappedObject == null ? "No object mapped for element " + ElemName : null;
		return error == null;
	}

	protected virtual void DoSelfOnStartElement(string name, SmallXmlParser.IAttrList attrs)
	{
	}

	protected virtual void DoSelfOnEndElement(string name)
	{
	}

	protected virtual void OnEndObjectElement()
	{
		string error;
		if (IsMappedObectValid(out error))
		{
			if (MappingSucceeded != null) MappingSucceeded(this, CurMappedObject);
		}
		else if (MappingFailed != null)
		{
			MappingFailed(this, error);
		}
	}

	/// <summary>
	/// The text read since the latest start tag.
	/// </summary>
	protected string GetElementContent()
	{
		return m_content.ToString();
	}

	protected void ActivateHandlerWithElement(SmallXmlParser.IContentHandler handler, string name, SmallXmlParser.IAttrList attrs)
	{
		m_activeHandler = handler;
		handler.OnStartElement(name, attrs);
	}

	protected void SetSelfActiveHandler()
	{
		m_activeHandler = this;
	}

	public void OnStartParsing(SmallXmlParser parser)
	{
		Reset();
	}

	public void OnEndParsing(SmallXmlParser parser)
	{
	}

	public void OnStartElement(string name, SmallXmlParser.IAttrList attrs)
	{
		if (m_activeHandler != this)
		{
			m_activeHandler.OnStartElement(name, attrs);
			return;
		}
		m_content.Length = 0;
		if (ElemName == null)
		{
			ElemName = name;
		}
		DoSelfOnStartElement(name, attrs);
	}

	public void OnEndElement(string name)
	{
		if (m_activeHandler != this)
		{
			m_activeHandler.OnEndElement(name);
			return;
		}
		DoSelfOnEndElement(name);
		if (name == ElemName)
		{
			OnEndObjectElement();
		}
	}

	public void OnChars(string text)
	{
		if (m_activeHandler != this)
		{
			m_activeHandler.OnChars(text);
		}
		else
		{
			m_content.Append(text);
		}
	}

	public void OnProcessingInstruction(string name, string text)
	{
	}

	public void OnIgnorableWhitespace(string text)
	{
	}
}
