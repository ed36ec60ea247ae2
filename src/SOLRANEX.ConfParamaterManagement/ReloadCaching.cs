/*
 * Refreshes in-process state on demand. When asked, it first reinitialises the middleware server
 * from the application's physical path and then reloads all configuration parameters into the
 * configuration manager. Each request flag enables its own step. Any exception from either step is
 * caught and reported as Failure instead of propagating.
 */
using Common.Message.CubeMessages;
using Framework.Core;
using Framework.Definitions;
using Framework.Manager;
using System;
using System.Web.Hosting;

namespace SOLRANEX.ConfParamaterManagement
{
    public class ReloadCaching : ReloadCaching<ReloadCachinRequest, ReloadCachinResponse>
    {

    }
    public class ReloadCaching<T, R> : TransformOperationBase<T, R>
     where T : ReloadCachinRequest, new()
     where R : ReloadCachinResponse, new()
    {
        /// <summary>
        /// Lets the reload run without an authenticated caller.
        /// </summary>
        public override bool AllowAnonymous
        {
            get
            {
                return true;
            }
        }
        protected override void Execute(T requestParameter, R responseParameter)
        {
            try
            {

                if (requestParameter.LoadMWServer)
                {
                    MWServer.Instance.InitMWServer(HostingEnvironment.ApplicationPhysicalPath);
                }

                if (requestParameter.LoadConfParam)
                {
                    SysConfigurationManager.ReloadAllConfParameters();
                }
                responseParameter.Success = SuccessEnum.Successful;
            }
            catch (Exception)
            {
                responseParameter.Success = SuccessEnum.Failure;
            }

        }
    }
}
