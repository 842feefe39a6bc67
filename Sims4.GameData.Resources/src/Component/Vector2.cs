namespace Sims4.GameData.Component
{
    /// <summary>
    /// Two floats as stored in catalog resources (x then y).
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;
    }
}
