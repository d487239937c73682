namespace Code.Module.Lib.Core
{
    /// <summary>
    /// What BaseModel.getInstance calls on a new model: its listeners first, then its data.
    /// </summary>
    public interface IBaseModel
    {
        void initDataListener();
        void initDataVo();
    }
}
