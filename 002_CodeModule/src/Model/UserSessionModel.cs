/*
 * Keeps the login session from UPDATE_USER_SESSION commands. BaseModel adds its login_token and
 * user_id to every request once the token is set.
 */
using Code.Module.Lib.Core;
using Code.Module.Model.Vo;
using Game.GameCore;
using LitJson;

namespace Code.Module.Model
{
    public class UserSessionModel: BaseModel<UserSessionModel>, IBaseModel
    {
        public UserSessionVo data;

        public void initDataListener()
        {
            this.setDataListen("UPDATE_USER_SESSION");
        }

        public void initDataVo()
        {
            this.data = new UserSessionVo();
        }

        /// <summary>
        /// initData updates the single session object in place, so fields missing from a reply keep
        /// their old values.
        /// </summary>
        public override void updateCommandData(JsonData obj)
        {
            this.data.initData(obj);
        }
    }
}
