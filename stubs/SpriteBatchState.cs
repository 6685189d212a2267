// Stand-in for XNA 3.1's SpriteBlendMode, SaveStateMode and SpriteBatch.Begin(SpriteBlendMode,
// SpriteSortMode, SaveStateMode), which MonoGame dropped; Begin hands on to MonoGame's Begin.
namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode { None, AlphaBlend, Additive }

    public enum SaveStateMode { None, SaveState }

    public static class SpriteBatchState
    {
        public static void Begin(this SpriteBatch batch, SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            batch.Begin(sortMode, blendMode == SpriteBlendMode.Additive ? BlendState.Additive :
                blendMode == SpriteBlendMode.None ? BlendState.Opaque : BlendState.AlphaBlend);
        }
    }
}
