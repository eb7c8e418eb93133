/*
 * Shared constants and enums: the backup folder name, deploy or remove actions, and a three-valued
 * answer.
 */
using System;

namespace PELRENIX.STB.Deployer
{
    public class DeployableObjects
    {
        public const string BACKUP_FOLDER = "stb_backups";
        public enum Action { Deploy, Remove };
        public enum Tristate { Yes, No, Unknown };
    }
}
