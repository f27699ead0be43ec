/*
 * Declares callback signatures for security logging: customizing tracked AttackDetails, logging
 * AttackDetails or an error against a Page, and adjusting a MailMessage.
 */
using System.Net.Mail;
using System.Web.UI;

namespace GarlaNia.DES.Security
{
  public delegate void CustomizeTrackAttackArgsHandler(AttackDetails pAttackDetails, TrackAttackArgs pArgs);

  public delegate void LogAttackEventHandler(Page pPage, AttackDetails pAttackDetails, IPAddressInfo pIPInfo, TrackAttackArgs pArgs);

  public delegate void LogErrorEventHandler(Page pPage, string pErrorDetails, int pErrorCode, TrackErrorArgs pArgs);

  public delegate void UpdateMailMessageHandler(MailMessage pMail);
}
