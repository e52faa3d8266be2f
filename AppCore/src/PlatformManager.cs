/*
 * Creates the platform implementation for the configured platform and relays platform commands to
 * the server. Start scans the given assemblies for classes marked with PlatformAttribute,
 * instantiates the one whose id matches the config, copies the attribute's flags onto it and calls
 * Init. Callers register a handler per command name; ExecuteCommand sends the request only for
 * registered names, and the server's reply is routed back to the handler by its command name.
 */
using Common;
using Models.Msgs;
using System;
using System.Collections.Generic;
using Network;

namespace AppCore
{
    public class PlatformManager : Singleton<PlatformManager>
    {
        public IPlatform CurrentPlatform { get; set; }

        private readonly Dictionary<string, Action<int, string>> _commandHandlers = new Dictionary<string, Action<int, string>>();

        public void Start(params string[] assemblyStrings)
        {
            AttributeHelper.Foreach<PlatformAttribute>(assemblyStrings, (attribute, type) =>
            {
                // The callback returns false after a match and true otherwise, which Foreach takes
                // as whether to continue; if no class matches, CurrentPlatform is left unchanged.
                if (attribute.Id == LiveController.Instance.Config.PlatformId)
                {
                    CurrentPlatform = Activator.CreateInstance(type) as IPlatform;
                    CurrentPlatform.Id = attribute.Id;
                    CurrentPlatform.IsThirdLogin = attribute.IsThirdLogin;
                    CurrentPlatform.IsQuietAuthenticateRealName = attribute.IsQuietAuthenticateRealName;
                    CurrentPlatform.EnabledGuestRegist = attribute.EnabledGuestRegist;
                    CurrentPlatform.Init();

                    return false;
                }
                return true;
            });
            NetClientServiceManager.Instance.RegisterHandler<PlatformExecuteCommandRspMsg>(HandlePlatformExecuteCommandRspMsg);
        }

        public void Stop()
        {
            NetClientServiceManager.Instance.UnregisterHandler<PlatformExecuteCommandRspMsg>();
            CurrentPlatform?.Uninit();
        }

        public void RegisterCommandHandler(string command, Action<int, string> handler)
        {
            // Dictionary.Add throws if the command already has a handler, so a command must be
            // unregistered before it is registered again.
            _commandHandlers.Add(command, handler);
        }

        public void UnregisterCommandHandler(string command)
        {
            _commandHandlers.Remove(command);
        }

        public int ExecuteCommand(string command, string param)
        {
            // A command with no local handler is refused here without sending, since its reply
            // would have nowhere to go.
            if (!_commandHandlers.ContainsKey(command))
            {
                return ErrorCodes.PlatformCommandIsNotDefined; // 命令没有定义
            }

            var message = new PlatformExecuteCommandReqMsg
            {
                PlatformId = LiveController.Instance.Config.PlatformId,
                Command = command,
                Param = param
            };
            if (!NetClientServiceManager.Instance.Send(ref message))
            {
                return ErrorCodes.NetworkError;
            }
            // OK only means the request was sent; the command's own result and error code arrive
            // later through the registered handler.
            return ErrorCodes.OK;
        }

        private void HandlePlatformExecuteCommandRspMsg(INetClientService service, NetPackage package)
        {
            var message = package.GetMessage<PlatformExecuteCommandRspMsg>();
            // A reply whose command has no handler, for example one unregistered after sending, is
            // dropped.
            if (_commandHandlers.TryGetValue(message.Command, out Action<int, string> handler))
            {
                handler?.Invoke(message.ErrorCode, message.Result);
            }
        }
    }
}
