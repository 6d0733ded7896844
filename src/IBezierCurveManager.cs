using UnityEngine;

/// <summary>
/// time is a 0 to 1 curve parameter, so 0.5 is halfway by parameter but not necessarily by
/// distance; use GetPositionAtDistance for constant speed.
/// </summary>
public interface IBezierCurveManager
{
    /// <summary>
    /// Gets the position of the object on the curve, based on the actual time the object is being moved. Note that 
    /// this is used for moving the object at a constant velocity, and thus may be more error-prone as the object's velocity
    /// should not be allowed to exceed a certain value. (Collider would be jumpy). 
    /// </summary>
    /// <returns>The position at time.</returns>
    /// <param name="time">Time elapsed off 1. For e.g. to move at half way, set this to 0.5f.</param>
    Vector3 GetPositionAtTime(float time);

    /// <summary>
    /// Gets the position of the object on the curve at specific distance, given the elapsed time of movement. This function
    /// also takes the arc length of the entire bezier curve, and hence, is used for moving the object at a constant speed.
    /// </summary>
    /// <returns>The position at distance.</returns>
    /// <param name="distance">Distance to travel.</param>
    /// <param name="time">Time By which the object has travelled. </param>
    Vector3 GetPositionAtDistance(float distance, float time);
}
