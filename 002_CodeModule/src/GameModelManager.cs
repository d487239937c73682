/*
 * Calls getInstance() on four BaseModel types so that each model instance is created when
 * initModelListen runs.
 */
using Code.Module.Lib;
using Code.Module.Lib.Core;
using Code.Module.Model;

namespace Code.Module
{
    public class GameModelManager : BaseClass<GameModelManager>
    {
        /// <summary>
        /// 初始化model
        /// </summary>
        public void initModelListen()
        {
            // None of the four locals is used afterwards; each call is made only for its effect of
            // creating or fetching that model.
            var getuser = BaseModel<UserModel>.getInstance();
            var getrank = BaseModel<RankModel>.getInstance();
            var getstrog = BaseModel<StrongModel>.getInstance();
            var getmsg = BaseModel<GameMsgModel>.getInstance();
        }
    }
}
