using UnityEngine;

/// <summary>
///This class is used to set up the foreground items - missing coins etc.
/// Check game layout in boardManager script
/// </summary>
public class BgItem : MonoBehaviour
{
	/// <summary>
	/// Sets the active state of the game object to either be visible or hidden
	/// </summary>
	[HideInInspector]
	public bool bgItemActive;

	[HideInInspector]
	public int bgItemIndex;
	
    /// /// <summary> 
    /// 
    /// Refer to self.
    /// 
    /// </summary>
    public static BgItem instance;

    /// <summary>
    /// Set a static reference to self.
    /// </summary>
    void Start()
    {
        // Every BgItem overwrites this static field in its Start, so it refers to whichever
        // instance started last.
        instance = this;        
    }

		/// <summary>
		///This is a reset function that integrates the object with Unity pooling system - look up unity pooling
		///
		/// Resets the background tile and disables it from the scene graph.
		/// This function does not destroy the background item but puts the item back in
		/// the pool for later usage/reuse so it can be recycled for more optimised runtime
		/// performance in the game.
		/// 
		/// </summary>
    public void Reset()
    {   
        bgItemActive = false;
        // Detaching from the parent lets the pooled item outlive whatever it was attached to; it
        // is not destroyed here.
        transform.parent = null;
    }
}
