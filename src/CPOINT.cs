/*
 * Pair of integer x and y coordinates, both set by the constructor.
 */
using MyTyper = MyTypeAttribute;
using _Define;
using LuaInterface;

public struct CPOINT {
    public int x;
    public int y;
    public CPOINT(int X,int Y) {
        this.x = X;
        this.y = Y;
    }
}
