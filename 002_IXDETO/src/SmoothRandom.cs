using UnityEngine;

public class SmoothRandom
{
    /// <summary>
    /// A single FractalNoise instance is shared by all callers.
    /// </summary>
    private static FractalNoise s_Noise = null;

	// Speed is the speed the perlin cursor is moved. So the higher the value, the faster the output changes.
    public static Vector3 GetVector3( float speed )
    {
        // The cursor advances 0.01 × speed per second.
        float offset = Time.time * 0.01f * speed;
        float x = Get().HybridMultifractal( offset, 15.73f, 0.58f );
        float y = Get().HybridMultifractal( offset, 63.94f, 0.58f );
        float z = Get().HybridMultifractal( offset, 0.2f, 0.58f );
        return new Vector3( x, y, z );
    }
    
	// Same as above, but returns only one variable
	public static float Get( float speed )
    {
        float offset = Time.time * 0.01f * speed;
        // The extra 0.01 factor makes this change 100 times slower than GetVector3 at the same
        // speed.
        return Get().HybridMultifractal( ( offset + 0 ) * 0.01f, 15.7f, 0.65f );
    }
    
    /// <summary>
    /// Lazy creation on first call, with no locking, so it is meant for the main thread.
    /// </summary>
    private static FractalNoise Get()
    {
		// Only one FractalNoise is allocated to be shared by all
        if( s_Noise == null )
            s_Noise = new FractalNoise( 1.27f, 2.04f, 8.36f );
        return s_Noise;
    }	
}
