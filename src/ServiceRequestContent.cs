/*
 * Request content with url, text and error, plus a coroutine that waits for the content.
 */
using System.Collections;
using UnityEngine;

public interface ServiceRequestContent
{
    string url {get;}
    string text {get;}
    string error {get;}
    IEnumerator WaitForContent();
}
