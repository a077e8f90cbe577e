using System.Collections;
using LitJson;

/// <summary>
/// Writes properties and whole objects as JSON that LitJson's JsonMapper reads back by property name.
/// Enums are written as their int value, JsonWriteable objects write themselves, and lists and arrays
/// become JSON arrays.
/// </summary>
public static class JsonUtil {

	public static void WriteProp( string name, object value, JsonWriter w ){
		w.WritePropertyName( name );
		WriteValue( value, w );
	}

	public static void WriteArrayProp( string name, IEnumerable items, JsonWriter w ){
		WriteProp( name, items, w );
	}

	public static string ToJsonObj( JsonWriteable o ){
		JsonWriter w = new JsonWriter();
		o.WriteJson( w );
		return w.ToString();
	}

	public static string ToJsonArray( IEnumerable items ){
		JsonWriter w = new JsonWriter();
		WriteValue( items, w );
		return w.ToString();
	}

	private static void WriteValue( object value, JsonWriter w ){
		if( value is JsonWriteable ){
			((JsonWriteable)value).WriteJson( w );
		}
		else if( value is IEnumerable && !(value is string) ){
			w.WriteArrayStart();
			foreach( object item in (IEnumerable)value ){
				WriteValue( item, w );
			}
			w.WriteArrayEnd();
		}
		else{
			JsonMapper.ToJson( value, w );
		}
	}
}
