/*
 * Estados del corredor; cada valor es el indice de su secuencia en el SpriteAnimator.
 */
public class AnimationStates {
	public const int RUN = 0;
	public const int JUMP = 1;
	public const int FALL = 2;
	public const int JUMP2BREAK = 3;
	public const int JUMP2RUN = 4;
}
