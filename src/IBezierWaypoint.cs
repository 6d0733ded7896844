using UnityEngine;

/// <summary>
/// None is for points that belong to neither side of a waypoint.
/// </summary>
public enum BezierControlPointSide
{
    None, Left, Right
}

public interface IBezierControlPoint
{
    /// <summary>
    /// The side of this bezier control point 
    /// </summary>
    /// <value>The side.</value>
    BezierControlPointSide Side { get; }

    /// <summary>
    /// The Current Position of the Control Point
    /// </summary>
    /// <value>The current position.</value>
    Vector3 CurrentPosition { get; set; }
}

/// <summary>
/// The waypoint's position is read-only here; the curve's shape is changed through the control
/// points' settable CurrentPosition.
/// </summary>
public interface IBezierWaypoint
{
    /// <summary>
    /// Get the Left control Point of this Waypoint on the bezier curve
    /// </summary>
    /// <value>The left point.</value>
    IBezierControlPoint LeftPoint { get; }

    /// <summary>
    /// Get the Right control Point of this Waypoint on the bezier curve
    /// </summary>
    /// <value>The right point.</value>
    IBezierControlPoint RightPoint { get; }

    /// <summary>
    /// The Current Position of the Waypoint. Readonly.
    /// </summary>
    /// <value>The current position.</value>
    Vector3 CurrentPosition { get; }
}
