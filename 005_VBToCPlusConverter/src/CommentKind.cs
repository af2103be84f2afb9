/// <summary>
/// Three comment categories: note, warning and to-do.
/// </summary>
public enum CommentKind
{
    Note,
    Warning,
    ToDo
}
