/// <summary>
/// Names four kinds of crash, valued 0 to 3 in declaration order.
/// </summary>
public enum vx_crash_test_type
{
	access_zero_pointer,
	access_violation,
	stack_overflow,
	heap_corruption
}
