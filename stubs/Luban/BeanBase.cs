// Stand-in for Luban.BeanBase (the Luban runtime library is not available here).
namespace Luban
{
    public abstract class BeanBase
    {
        public abstract int GetTypeId();
    }
}
