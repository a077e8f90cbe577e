/*
 * Objects that serialize themselves by writing to a LitJson JsonWriter.
 */
using LitJson;
public interface JsonWriteable{
    void WriteJson(JsonWriter w);
}
