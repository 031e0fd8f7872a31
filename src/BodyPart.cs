/// <summary>
/// Names the two body parts, body (0) and head (1).
/// </summary>
public enum BodyPart
{
	body,
	head
}
