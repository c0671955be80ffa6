/*
 * Sends one HTML email to one recipient through an SmtpClient created without arguments, so host
 * and port come from the application configuration rather than from this code. Send errors are
 * rethrown wrapped with a prefixed message, keeping the original as the inner exception. The
 * message and the client are disposed in a finally block whether or not the send succeeds.
 */
using System;
using System.Net.Mail;
using System.Text;

namespace AssistantClass
{
    public class EmailHelper
    {
        /// <summary>
        /// 通过SMTP发送邮件
        /// </summary>
        /// <param name="EmailAddress">收件人邮箱地址</param>
        /// <param name="subject">邮件题目</param>
        /// <param name="content">邮件内容</param>
        public static void SendMailUseSmtp(string EmailAddress, string subject, string content)
        {
            SmtpClient smtpClient = new SmtpClient();
            // An invalid address throws FormatException here, before the try block, so it escapes
            // without the wrapping applied below.
            MailAddress mailAddress = new MailAddress(EmailAddress);
            //收件人的邮件地址（为一个System.Net.Mail.MailAddress对象）
            MailMessage mailMessage = new MailMessage();
            //创建一个System.Net.MailMessage对象

            mailMessage.To.Add(mailAddress);
            //收件人的邮箱地址
            mailMessage.Subject = subject;//邮件主题
            mailMessage.Body = content;//邮件正文
            mailMessage.SubjectEncoding = Encoding.UTF8;//设置正文主题的编码格式
            mailMessage.BodyEncoding = Encoding.GetEncoding("GB2312");
            //设置正文内容的编码格式
            mailMessage.IsBodyHtml = true;//设置该邮件支持Html格式
            mailMessage.Priority = MailPriority.High;//设置邮件的优先级

            try
            {
                smtpClient.Send(mailMessage);//发送邮件
            }
            catch (Exception ex)
            {
                throw new Exception("发送邮件时出现错误:" + ex.Message, ex);
            }
            finally
            {
                mailMessage.Dispose();
                smtpClient.Dispose();
            }
        }

    }
}
