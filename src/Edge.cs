/*
 * An edge of a hull: two vertex indices.
 */
public struct Edge
{
    public int index0;
    public int index1;

    public Edge(int index0, int index1)
    {
        this.index0 = index0;
        this.index1 = index1;
    }
}
