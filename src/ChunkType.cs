/// <summary>
/// Kinds of road chunk, read from Chunk.MyType; CrossRoad is the only value.
/// </summary>
public enum ChunkType
{
    CrossRoad
}
