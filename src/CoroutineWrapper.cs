/*
 * Starts the given enumerator as a coroutine on the owner as soon as it is built, keeping the last
 * yielded value in result and the Coroutine handle for callers to yield on.
 */
#region

using System.Collections;
using UnityEngine;

#endregion

public class CoroutineWrapper
{
    private readonly IEnumerator target;
    public object result;

    public CoroutineWrapper(MonoBehaviour owner, IEnumerator target)
    {
        this.target = target;
        coroutine = owner.StartCoroutine(Run());
    }

    public Coroutine coroutine { get; private set; }

    private IEnumerator Run()
    {
        while (target.MoveNext())
        {
            result = target.Current;
            yield return result;
        }
    }
}
