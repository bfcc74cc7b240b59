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
/// Constraint of a road spline's bezier control point.
/// </summary>
public enum ControlPointMode
{
	FREE
}

/// <summary>
/// Kind of obstacle the map editor spawns.
/// </summary>
public enum ObstacleType
{
}

/// <summary>
/// Package shape in the stack display; cast from the stack's package ids (0 to 5).
/// </summary>
public enum PackageType
{
}
