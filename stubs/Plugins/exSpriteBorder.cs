// Stand-in for ex2D's exSpriteBorder: a bordered sprite whose colour, size and atlas are kept as state; nothing is drawn.
public class exSpriteBorder : exSpriteBase
{
}
