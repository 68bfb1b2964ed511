/*
 * Declares the shared types eRegisterType and eSQL_Login, two enumerations, and iMessageHandler,
 * an interface for showing information and errors and for writing debug text.
 */
using System;
using System.Xml.Serialization;

namespace LorraTra
{
    public enum eRegisterType
    {
        Possoft,
        Gastrosoft,
        Ritosoft
    }

    public enum eSQL_Login
    {
        Win,
        SQL
    }

    public interface iMessageHandler
    {
        void ShowInfo(string i_sInfo);
        void ShowError(string i_sError);
        void ShowError(Exception e);
        void LogDebug(string i_sDebug);
    }
}
