/*
 * Declares the choice of Lexware text field and the interface that callers use to report info,
 * errors and debug output.
 */
using System;

namespace DortaNex
{
	public enum eLexwareText
	{
		IGNORE,
		eLt_Txt_Bez1k,
		eLt_Txt_Bez_gekuerzt,
		eLt_Txt_Bez,
		eLt_ArticleNo,
		eLt_NoUse,
		eLt_Empty
	}

	public interface iMessageHandler
	{
		void ShowInfo(string i_sInfo);
		void ShowError(string i_sError);
		void ShowError(Exception e);
		void LogDebug(string i_sDebug);
	}
}
