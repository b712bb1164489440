/// <summary>
/// Facing values as the gravity step names them; they are GameEnum.Face values.
/// </summary>
public static class AIFace
{
    public const GameEnum.Face Right = GameEnum.Face.FaceRight;
}
