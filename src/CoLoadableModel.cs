/*
 * Loadable model whose loading runs as a coroutine enumerator.
 */
using System.Collections;

public interface CoLoadableModel : LoadableModel
{
	System.Collections.IEnumerator LoadCoroutine();
}
