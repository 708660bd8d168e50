/*
 * A view control that, right after InitializeComponent, reports an AgentError result with empty
 * view data and passes start-operation requests unchanged to its base class.
 */
using CommonRegister.Models;
using CommonRegister.Enums;
namespace CommonRegister.Views.ViewControls
{
    public partial class LogonView : ViewControlBase
    {
        public LogonView()
        {
            InitializeComponent();
            //AgentGatewayError 错误显示
            this.OnViewShowResult(EnumResultType.AgentError,new ViewDataBase());
        }

        internal override void OnViewStartOperate(EnumOperateType operatetype, VMArg<object, bool> arg, ViewDataBase viewData)
        {
            base.OnViewStartOperate(operatetype, arg, viewData);
        }
    }
}
