/*
 * Generic lookup of a Tobj by a primary key of type Tkey.
 */
namespace InterLayer.IBaseInterfaces
{
    public interface IGetByPrimaryKey<Tkey, Tobj>
    {
        Tobj GetByPrimaryKey(Tkey key);
    }
}
