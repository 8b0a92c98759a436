/*
 * Runs forced garbage collection and asset unloading as a coroutine, then calls an optional
 * callback with or without parameters. The static ExecuteGC methods route through the instance
 * stored in Awake.
 */
using System.Collections;
using UnityEngine;

public class GarbageCollector : MonoBehaviour
{
    /// <summary>
    /// Set by whichever instance ran Awake last; ExecuteGC needs an instance to have run Awake
    /// first.
    /// </summary>
    private static GarbageCollector instance;

    public delegate void OnGcCompleteDelegateNoParams();

    public delegate void OnGcCompleteDelegateWithParams( object[] delegateParams );

    private void Awake()
    {
        instance = this;
    }

    public static void ExecuteGC( OnGcCompleteDelegateNoParams onCompleteMethod )
    {
        instance.StartCoroutine( instance.ExecuteGcNoParams( onCompleteMethod ) );
    }

    public static void ExecuteGC( OnGcCompleteDelegateWithParams onCompleteMethod, object[] onCompleteParams )
    {
        instance.StartCoroutine( instance.ExecuteGcWithParams( onCompleteMethod, onCompleteParams ) );
    }

    private IEnumerator ExecuteGcNoParams( OnGcCompleteDelegateNoParams onCompleteMethod )
    {
        // Yielding on the nested coroutine holds the callback until unloading has finished.
        yield return StartCoroutine( ExecuteGarbageCollection( ) );

        if ( onCompleteMethod != null )
        {
            onCompleteMethod( );
        }
    }

    private IEnumerator ExecuteGcWithParams( OnGcCompleteDelegateWithParams onCompleteMethod, object[] onCompleteParams )
    {
        yield return StartCoroutine( ExecuteGarbageCollection( ) );

        if ( onCompleteMethod != null )
        {
            onCompleteMethod( onCompleteParams );
        }
    }

    private IEnumerator ExecuteGarbageCollection( )
    {
        int i = 0;

        // Collect runs 20 times in one frame before unloading starts.
        while ( i < 20 )
        {
            System.GC.Collect( );
            i++;
        }

        AsyncOperation gcOperation = Resources.UnloadUnusedAssets( );

        // isDone is checked once per frame until unloading finishes.
        while ( !gcOperation.isDone )
        {
            yield return null;
        }
    }
}
