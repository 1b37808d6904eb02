/*
 * Sets up log4net with one UTF-8 file appender that rolls by size on the root logger, and keeps
 * its path for GetLogFile, which returns null until ConfigureLogging has run. Errors are written
 * under a logger named by the caller, and the root level switches between Debug and Info at run
 * time.
 */
using log4net;
using log4net.Appender;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using System;
using System.IO;
using System.Text;

internal static class LogConfig
{
    #region Logging

    // ログファイルのパスを保持する
    private static string logPath = null;

    /// <summary>
    /// ログを初期化する
    /// </summary>
    internal static void ConfigureLogging(string filePath)
    {
        // パスを覚えておく
        logPath = filePath;

        // フォルダを作っておく
        PathHelper.EnsureParentDirectory(filePath);

        log4net.Appender.RollingFileAppender fileApp = new log4net.Appender.RollingFileAppender();
        fileApp.File = filePath;
        // 10 * 1024 * 1000 = 10,240,000 bytes per file; with two backups, three files are kept at
        // most.
        fileApp.MaxFileSize = (10 * 1024 * 1000);
        fileApp.MaxSizeRollBackups = 2;
        fileApp.RollingStyle = log4net.Appender.RollingFileAppender.RollingMode.Size;
        fileApp.Layout = new PatternLayout("%date{yyyy/MM/dd HH:mm:ss.ffffff},%thread,%-5level,%message%newline");
        fileApp.Encoding = Encoding.UTF8;
        // The appender's settings take effect only after ActivateOptions, so it runs before the
        // appender is attached.
        fileApp.ActivateOptions();
        log4net.Config.BasicConfigurator.Configure(fileApp);
    }

    /// <summary>
    /// log4netのERRORを出力する   
    /// </summary>
    internal static void LogError(string main, string message, Exception e)
    {
        var logger = LogManager.GetLogger(main);
        logger.Error(message, e);
    }

    /// <summary>
    /// ログファイルパス取得
    /// </summary>
    internal static string GetLogFile()
    {
        return logPath;
    }

    internal static void SetDebugLogging(bool debug)
    {
        ChgLogLevel((debug) ? log4net.Core.Level.Debug : log4net.Core.Level.Info);
    }

    /// <summary>
    /// Sets the root level on the default repository and raises ConfigurationChanged so listeners
    /// see it; loggers without their own level follow the root.
    /// </summary>
    private static void ChgLogLevel(log4net.Core.Level newLevel)
    {
        ((Hierarchy)LogManager.GetRepository()).Root.Level = newLevel;
        ((Hierarchy)LogManager.GetRepository()).RaiseConfigurationChanged(EventArgs.Empty);
    }

    #endregion Logging
}
