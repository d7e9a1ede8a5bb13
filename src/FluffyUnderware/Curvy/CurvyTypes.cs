/*
 * Enums and interfaces for the spline and generator code: option sets for interpolation, clamping,
 * orientation, planes and update timing, metadata that can be interpolated, and generator
 * contracts for resource creation, slot data requests and path queries.
 */
using UnityEngine;

namespace FluffyUnderware.Curvy
{
    /// <summary>
    /// Minus and Plus are -1 and +1, which leaves 0 for Sharp and 2 for Auto.
    /// </summary>
    public enum ConnectionHeadingEnum
    {
        Minus = -1,
        Sharp = 0,
        Plus = 1,
        Auto = 2,
    }

    /// <summary>
    /// Values 1, 2 and 4 are separate bits, so modes can be combined with OR; None is 0.
    /// </summary>
    public enum CurvyBezierModeEnum
    {
        None = 0,
        Direction = 1,
        Length = 2,
        Connections = 4,
    }

    public enum CurvyClamping
    {
        Clamp = 0,
        Loop = 1,
        PingPong = 2,
    }

    public enum CurvyInterpolation
    {
        Linear = 0,
        CatmullRom = 1,
        TCB = 2,
        Bezier = 3,
    }

    public enum CurvyOrientation
    {
        None = 0,
        Dynamic = 1,
        Static = 2,
    }

    public enum CurvyOrientationSwirl
    {
        None = 0,
        Segment = 1,
        AnchorGroup = 2,
        AnchorGroupAbs = 3,
    }

    public enum CurvyPlane
    {
        XY = 0,
        XZ = 1,
        YZ = 2,
    }

    public enum CurvyPositionMode
    {
        Relative = 0,
        WorldUnits = 1,
    }

    public enum CurvyRepeatingOrderEnum
    {
        Random = 0,
        Row = 1,
    }

    public enum CurvyUpdateMethod
    {
        Update = 0,
        LateUpdate = 1,
        FixedUpdate = 2,
    }

    public interface ICurvyInterpolatableMetadata : ICurvyMetadata
    {
        object Value { get; }
        object InterpolateObject(ICurvyMetadata b, float f);
    }

    /// <summary>
    /// Adds a typed Interpolate that returns U next to the object-returning InterpolateObject of
    /// the base interface; both take another metadata and a float f.
    /// </summary>
    public interface ICurvyInterpolatableMetadata<U> : ICurvyMetadata, ICurvyInterpolatableMetadata
    {
        U Interpolate(ICurvyMetadata b, float f);
    }
}

namespace FluffyUnderware.Curvy.Generator
{
    public enum CGColliderEnum
    {
        None = 0,
        Mesh = 1,
        Box = 2,
        Sphere = 3,
    }

    public enum CGKeepAspectMode
    {
        Off = 0,
        ScaleU = 1,
        ScaleV = 2,
    }

    public enum CGReferenceMode
    {
        Source = 0,
        Self = 1,
    }

    public enum CGUVEnum
    {
        U = 0,
        V = 1,
    }

    public enum CGYesNoAuto
    {
        Yes = 0,
        No = 1,
        Auto = 2,
    }

    public interface ICGResourceCollection
    {
        int Count { get; }
        Component[] ItemsArray { get; }
    }

    /// <summary>
    /// Create and Destroy form a pair, and both take the owning module and a context string;
    /// Destroy also takes the component and a kill flag.
    /// </summary>
    public interface ICGResourceLoader
    {
        Component Create(CGModule module, string context);
        void Destroy(CGModule module, Component obj, string context, bool kill);
    }

    public interface IExternalInput
    {
        bool SupportsIPE { get; }
    }

    /// <summary>
    /// Extends IOnRequestProcessing, so a path provider also answers slot data requests; it also
    /// reports its length and whether it is closed.
    /// </summary>
    public interface IOnRequestPath : IOnRequestProcessing
    {
        float PathLength { get; }
        bool PathIsClosed { get; }
    }

    public interface IOnRequestProcessing
    {
        CGData[] OnSlotDataRequest(CGModuleInputSlot requestedBy, CGModuleOutputSlot requestedSlot, params CGDataRequestParameter[] requests);
    }
}

namespace FluffyUnderware.Curvy.Legacy
{
    public enum SplinePathCloneBuilderMode
    {
        CloneIndividual = 0,
        CloneGroup = 1,
    }
}
