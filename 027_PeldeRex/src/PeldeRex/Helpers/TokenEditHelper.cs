/*
 * Manages the token list and selection of a DevExpress TokenEdit from EltaVik IToken objects, each
 * of which gives a description and a value. Tokens are matched by the string form of their values,
 * so each value enters the list once. Selecting a token first makes sure it is in the list, then
 * selects it and merges its value into EditValue. GetTokenByAttribute finds, by reflection, the
 * properties marked as token value and token description on a type.
 */
using EltaVik.Attributes;
using ZalraVia.Conversions;
using DevExpress.XtraEditors;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


namespace PeldeRex.Helpers
{
    public static class TokenEditHelper
    {

        public static void AddTokenIntoEditorTokenList(TokenEdit tokenEdit,
            EltaVik.Tokens.IToken token)
        {

            if (token == null)
                return;

            // List changes are bracketed by BeginUpdate and EndUpdate.
            tokenEdit.Properties.BeginUpdate();

            string desc = token.GetDescription();
            object code = token.GetValue();

            // Duplicates are detected by equal ToString("", "") text of the values, not by
            // reference or type.
            if (tokenEdit.Properties.Tokens.Where(t => t.Value.ToString("", "") == code.ToString("", "")).ToList().Count() == 0)
            {
                tokenEdit.Properties.Tokens.AddToken(desc, code);
            }
            tokenEdit.Properties.EndUpdate();
        }

        /// <summary>
        /// Each token is checked against the list as it stands at that moment, so a value repeated
        /// within tokenList is added only once.
        /// </summary>
        public static void AddTokenIntoTokenEdit(TokenEdit tokenEdit,
            IEnumerable<EltaVik.Tokens.IToken> tokenList)
        {
            if (tokenList == null)
                return;

            tokenEdit.Properties.BeginUpdate();

            foreach (var token in tokenList)
            {

                if (!tokenEdit.Properties.Tokens.
                    Where(t => t.Value.ToString("", "") == ((object)token.GetValue()).ToString("", "")).Any())
                {
                    tokenEdit.Properties.Tokens.AddToken(token.GetDescription(), token.GetValue());
                }

            }
            tokenEdit.Properties.EndUpdate();
        }

        /// <summary>
        /// Copies the current SelectedItems and appends the new token. If EditValue is null, that
        /// list becomes EditValue. If EditValue is an IList&lt;object&gt;, values from the list
        /// that are not already in it are appended. EditValue of any other type is left as
        /// SelectItem set it.
        /// </summary>
        public static void SetSelectedItemsIntoTokenEdit(TokenEdit tokenEdit,
            EltaVik.Tokens.IToken token)
        {
            List<TokenEditToken> tokenEditTokenList = tokenEdit.SelectedItems?.ToList() ??
                new List<TokenEditToken>();

            // Ensures the token is in the available list before SelectItem is called with its
            // value.
            AddTokenIntoEditorTokenList(tokenEdit, token);

            tokenEdit.SelectItem(token.GetValue());
            tokenEditTokenList.Add(new TokenEditToken(token.GetDescription(), token.GetValue()));

            if (tokenEdit.EditValue == null)
            {
                tokenEdit.EditValue = tokenEditTokenList;
                return;
            }

            if (tokenEdit.EditValue is IList<object> n)
            {
                foreach (var item in tokenEditTokenList)
                {
                    if (!n.Contains(item.Value))
                        n.Add(item.Value);
                }
            }
        }

        public static void RemoveTokenFromTokenEdit(TokenEdit tokenEdit,
            EltaVik.Tokens.IToken token)
        {
            if (token == null)
                return;

            tokenEdit.Properties.BeginUpdate();

            string desc = token.GetDescription();
            object code = token.GetValue();

            // Removal is attempted only when a token with matching value text exists. Remove is
            // given a newly built TokenEditToken carrying this token's description and value.
            if (tokenEdit.Properties.Tokens.Where(t => t.Value.ToString("", "") == code.ToString("", "")).ToList().Count() != 0)
            {
                tokenEdit.Properties.Tokens.Remove(new TokenEditToken(token.GetDescription(), token.GetValue()));
            }
            tokenEdit.Properties.EndUpdate();
        }
        /// <summary>
        /// Clears only the available token list; the selection and EditValue are not changed here.
        /// </summary>
        public static void ClearAllTokensFromTokenEdit(TokenEdit tokenEdit)
        {
            tokenEdit.Properties.Tokens.Clear();
        }
        /// <summary>
        /// Selects the tokens one at a time in list order, and each call reads SelectedItems again.
        /// </summary>
        public static void SetSelectedItemsIntoTokenEdit(TokenEdit tokenEdit,
            List<EltaVik.Tokens.IToken> tokenList)
        {
            foreach (var token in tokenList)
            {
                TokenEditHelper.SetSelectedItemsIntoTokenEdit(tokenEdit, token);
            }
        }

        /// <summary>
        /// Holds the pair of properties found by GetTokenByAttribute; either one stays null when
        /// the type has no property with that attribute.
        /// </summary>
        public struct TokenPropertyResult
        {
            public PropertyInfo Id_FieldInfo { get; set; }
            public PropertyInfo Description_FieldInfo { get; set; }
        }

        /// <summary>
        /// Scans public properties in the order GetProperties returns them, keeps the first
        /// property carrying each attribute, and returns as soon as both are found. A type with Id
        /// marked TokenValue and Name marked TokenDescription yields those two.
        /// </summary>
        public static TokenPropertyResult GetTokenByAttribute(Type type)
        {
            TokenPropertyResult r = new TokenPropertyResult();

            foreach (var item in type.GetProperties())
            {
                if (r.Id_FieldInfo == null)
                    if (item.GetCustomAttribute(typeof(TokenValueAttribute)) != null)
                    {
                        r.Id_FieldInfo = item;
                    }

                if (r.Description_FieldInfo == null)
                    if (item.GetCustomAttribute(typeof(TokenDescriptionAttribute)) != null)
                    {
                        r.Description_FieldInfo = item;
                    }


                if (r.Id_FieldInfo != null && r.Description_FieldInfo != null)
                    return r;
            }

            return r;
        }
    }
}
