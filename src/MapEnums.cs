/// <summary>
/// Level environment. Its lower-cased name is the name of the environment's asset bundle group.
/// </summary>
public enum EnvironmentType
{
	JUNGLE,
	SWEETS,
	MOUNTAINS
}

/// <summary>
/// Constraint of a road spline's bezier control point: FREE handles move alone, ALIGNED keeps the
/// opposite handle on the same line through the anchor, MIRRORED also keeps its length.
/// </summary>
public enum ControlPointMode
{
	FREE,
	ALIGNED,
	MIRRORED
}

/// <summary>
/// Kind of obstacle the map editor spawns.
/// </summary>
public enum ObstacleType
{
	PLATFORM
}

/// <summary>
/// Package shape in the stack display; cast from the stack's package ids (0 to 5).
/// </summary>
public enum PackageType
{
}
