/*
 * Reflection and WinForms utilities. They create objects from type names, list an object's fields,
 * optionally filtered by name prefix, and turn each into a FieldEntity holding its name and
 * current value text. They can also instantiate every type of an assembly, list its Form types,
 * and flatten a form's nested controls into ControlEntity records. GetFiledInfoByStartName and
 * FieldInfo2FieldEntity are the shared steps behind the public field methods. Most methods catch
 * exceptions themselves and return null, an empty list or a partial list instead of throwing, so a
 * failure looks the same as an empty result.
 */
using AssistantClass.EntityView;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace AssistantClass
{
    public class ReflectHelper
    {
        /// <summary>
        /// Covers public and non-public, instance and static fields. Type.GetFields with these
        /// flags does not return private fields declared in base classes.
        /// </summary>
        private static BindingFlags BindFlag = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static bool IsNeedRefreshData = true;
        private static List<Language_Dictionary> CurrentLanguageList = new List<Language_Dictionary>();
        private static List<Language_Empty_Dictionary> CurrentLanguageEmptyList = new List<Language_Empty_Dictionary>();

        #region 通过字段名获取字段信息与通过类型名机器实例化


        /// <summary>
        /// 反射获得字段信息数组
        /// </summary>
        /// <param name="assemblyName">程序集名</param>
        /// <param name="className">类名</param>
        /// <param name="startFieldName">字段的名的前缀名（可选填）,比如需要"radio"开头的字段，startFieldName=new string[]{"radio"}</param>
        public static List<System.Reflection.FieldInfo> GetFieldArrayInfo(string assemblyName, string className, string[] startFieldName)
        {
            // If creation fails, obj is null. GetFiledInfoByStartName then catches the resulting
            // exception and returns an empty list.
            object obj = CreateObjectByName(assemblyName, className);
            return GetFiledInfoByStartName(obj, startFieldName);
        }

        /// <summary>
        /// 反射获得字段信息数组
        /// </summary>
        /// <param name="classFullName">程序集名.类名</param>
        /// <param name="startFieldName">字段的名的前缀名（可选填）,比如需要"md5"开头的字段，startFieldName=new string[]{"md5"}</param>
        public static List<System.Reflection.FieldInfo> GetFieldArrayInfo(string classFullName, string[] startFieldName)
        {
            object obj = CreateObjectByName(classFullName);
            return GetFiledInfoByStartName(obj, startFieldName);
        }

        /// <summary>
        /// 反射获得字段实体数组
        /// </summary>
        /// <param name="assemblyName">程序集名</param>
        /// <param name="className">类名</param>
        /// <param name="startFieldName">字段的名的前缀名（可选填）,比如需要"radio"开头的字段，startFieldName=new string[]{"radio"}</param>
        public static List<FieldEntity> GetFieldEntityArrayInfo(string assemblyName, string className, string[] startFieldName)
        {
            // Creation is attempted up to twice with the same names before the fields are read.
            object obj = CreateObjectByName(assemblyName, className);
            if (obj == null)
            {
                obj = CreateObjectByName(assemblyName, className);
            }

            List<System.Reflection.FieldInfo> fieldInfoArray = GetFiledInfoByStartName(obj, startFieldName);
            // The same object is passed on so that each field's current value can be read from it.
            return FieldInfo2FieldEntity(fieldInfoArray, obj);
        }
        /// <summary>
        /// 反射获得字段实体数组
        /// </summary>
        /// <param name="classFullName">程序集名.类名</param>
        /// <param name="startFieldName">字段的名的前缀名（可选填）,比如需要"md5"开头的字段，startFieldName=new string[]{"md5"}</param>
        public static List<FieldEntity> GetFieldEntityArrayInfo(string classFullName, string[] startFieldName)
        {
            object obj = CreateObjectByName(classFullName);
            List<System.Reflection.FieldInfo> fieldInfoArray = GetFiledInfoByStartName(obj, startFieldName);
            return FieldInfo2FieldEntity(fieldInfoArray, obj);
        }

        #region 通过类名动态实例化一个对象
        /// <summary>
        /// 通过类名动态实例化一个对象
        /// </summary>
        /// <param name="assemblyName">程序集名</param>
        /// <param name="className">类名</param>
        public static object CreateObjectByName(string assemblyName, string className)
        {
            object obj = null;
            try
            {
                // The type name is the assembly name plus the class name, so the class has to live
                // in a namespace equal to the assembly name. For example, "AssistantClass" and
                // "ReflectHelper" give "AssistantClass.ReflectHelper".
                string classFullName = assemblyName + "." + className;
                System.Reflection.Assembly assembly = System.Reflection.Assembly.Load(assemblyName);
                // Assembly.CreateInstance returns null when no type of that name exists; load
                // failures are caught below and also yield null.
                obj = assembly.CreateInstance(classFullName);
            }
            catch (Exception ex)
            {

            }
            return obj;
        }

        /// <summary>
        /// 通过类名动态实例化一个对象
        /// </summary>
        /// <param name="className">类名</param>
        public static object CreateObjectByName(string classFullName)
        {
            object obj = null;
            try
            {
                // Without an assembly-qualified name, Type.GetType only searches the calling
                // assembly and mscorlib. A null type makes CreateInstance throw, which is caught
                // and yields null.
                Type type = Type.GetType(classFullName);
                // The true argument allows a non-public parameterless constructor.
                obj = Activator.CreateInstance(type, true);
            }
            catch (Exception ex)
            {
            }
            return obj;
        }


        #endregion


        #region 获取类信息的数组
        /// <summary>
        /// 获取类中的对象，返回字段对象的名称和对象值(类中值不能为空，否则反射出来的属性值为null需要测试
        /// 若需求不是此种情况，可自行参考重写此方法)
        /// </summary>
        public static Dictionary<string, object> GetClassTypeList(string assemblyName)
        {
            // Maps each type's FullName to a new instance of it. Types that cannot be instantiated
            // are missing from the map.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            try
            {
                if (!string.IsNullOrEmpty(assemblyName))
                {
                    // A file path is loaded with LoadFrom; Assembly.Load throws rather than returning
                    // null when loading by name fails, and any exception ends up in the catch below.
                    Assembly assembly = System.IO.File.Exists(assemblyName) ? null : Assembly.Load(assemblyName);
                    if (assembly == null)
                    {
                        assembly = Assembly.LoadFrom(assemblyName);
                    }

                    // An instance is tried for every type; abstract classes, interfaces and types
                    // without a parameterless constructor are skipped.
                    Type[] types = assembly.GetTypes();
                    //给成员变量赋值
                    foreach (Type type in types)
                    {
                        try
                        {
                            // Full names are unique within one assembly, so Add does not hit
                            // duplicate keys. A failure for one type skips only that type.
                            dic.Add(type.FullName, Activator.CreateInstance(type, true));
                        }
                        catch
                        {
                        }
                    }
                }


            }
            catch (Exception ex)
            {


            }

            return dic;
        }

        /// <summary>
        /// 获取类中的对象，返回字段对象的名称和对象值(类中值不能为空，否则反射出来的属性值为null需要测试
        /// 若需求不是此种情况，可自行参考重写此方法)
        /// </summary>
        public static Dictionary<string, List<FieldEntity>> GetClassObjectList(string assemblyName)
        {
            Dictionary<string, List<FieldEntity>> dic = new Dictionary<string, List<FieldEntity>>();
            try
            {
                Dictionary<string, object> BigclassDic = null;
                List<System.Reflection.FieldInfo> fieldInfoArray;
                List<FieldEntity> fieldEntityList = new List<FieldEntity>();
                if (!string.IsNullOrEmpty(assemblyName))
                {
                    // Every instance from the assembly is then listed with all its fields and
                    // their current values.
                    BigclassDic = GetClassTypeList(assemblyName);//获取所有的类(大类)
                    //给成员变量赋值
                    foreach (KeyValuePair<string, object> type in BigclassDic)
                    {
                        // A null prefix list means no filtering, so every field is returned.
                        fieldInfoArray = ReflectHelper.GetFiledInfoByStartName(type.Value, null);
                        fieldEntityList = FieldInfo2FieldEntity(fieldInfoArray, type.Value);
                        dic.Add(type.Key, fieldEntityList);
                    }
                }
            }
            catch (Exception ex)
            {


            }

            return dic;
        }
        #endregion

        #region 获取程序集中的界面名数组
        /// <summary>
        /// 获取指定程序集中的界面名数组
        /// </summary>
        public static List<string> GetWinformNameList(string assemblyName)
        {
            // Unlike GetClassTypeList, this method has no try/catch, so load errors and type-load
            // failures from GetTypes reach the caller.
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(assemblyName))
            {
                Assembly assembly = System.IO.File.Exists(assemblyName) ? null : Assembly.Load(assemblyName);
                if (assembly == null)
                {
                    assembly = Assembly.LoadFrom(assemblyName);
                }
                var  types = assembly.GetTypes();
                //循环所有的类
                foreach (Type type in types)
                {
                    //判断类型是否继承对话框	
                    if (typeof(Form).IsAssignableFrom(type))
                    {
                        list.Add(type.FullName);
                    }
                }
            }
            return list;
        }
        #endregion

        #region 获取窗体指定容器内的控件数组
        /// <summary>
        /// 获取窗体指定容器内的控件数组
        /// </summary>
        public static List<ControlEntity> GetControlsArray(object obj)
        {
            List<ControlEntity> list = new List<ControlEntity>();
            try
            {

                ControlEntity ctrl = null;
                // Lists every field of the object, not only controls. A null obj throws here and
                // the method returns an empty list.
                System.Reflection.FieldInfo[] infoArr = obj.GetType().GetFields(BindFlag);
                foreach (FieldInfo info in infoArr)
                {
                    ctrl = new ControlEntity();
                    ctrl.TranslateCaption = string.Empty;
                    ctrl.ControlTypeName = info.FieldType.ToString();
                    ctrl.LanguageType = LanguageType.Chinese;
                    ctrl.LanguageName = "汉语";
                    ctrl.Name = info.Name;
                    // Caption is the value's ToString. For a WinForms control this includes the
                    // type name as well as the Text.
                    ctrl.Caption = info.GetValue(obj) != null ? info.GetValue(obj).ToString() : string.Empty;
                    list.Add(ctrl);
                }
            }
            catch (Exception ex)
            {

            }
            return list;
        }

        public static List<ControlEntity> GetControlsArray(string assemblyName, string className)
        {
            List<ControlEntity> list = new List<ControlEntity>();
            try
            {
                // Because fromObj is typed as Form, this resolves to the GetControlsArray(Form)
                // overload, which walks nested controls. A null form throws inside that overload
                // and comes back as an empty list.
                Form fromObj = ReflectHelper.CreateObjectByName(assemblyName, className) as Form;
                list = ReflectHelper.GetControlsArray(fromObj);
                // The form is created only to be inspected, so it is disposed once its controls
                // have been read.
                if (fromObj != null) fromObj.Dispose();
            }
            catch (Exception ex)
            {

            }
            return list;
        }

        /// <summary>
        /// Walks every control on the form, nested ones included, and records name, text and kind
        /// for a fixed set of control types.
        /// </summary>
        public static List<ControlEntity> GetControlsArray(Form form)
        {
            List<ControlEntity> list = new List<ControlEntity>();
            try
            {
                ControlEntity ctrl = null;
                foreach (Control control in GetWinformControls(form))
                {
                    ctrl = new ControlEntity();
                    ctrl.TranslateCaption = string.Empty;
                    ctrl.ControlTypeName = control.GetType().ToString();
                    ctrl.LanguageType = LanguageType.Chinese;
                    ctrl.LanguageName = "汉语";

                    #region 界面中的控件
                    // The comparisons use exact types, so a subclass such as LinkLabel matches
                    // none of the branches.
                    if (control.GetType() == typeof(Label))
                    {
                        Label label = (Label)control;
                        ctrl.Name = label.Name;
                        ctrl.Caption = label.Text;
                        ctrl.ControlType = ControlType.Label;
                    }
                    else if (control.GetType() == typeof(TextBox))
                    {
                        TextBox textBox = (TextBox)control;
                        ctrl.Name = textBox.Name;
                        ctrl.Caption = textBox.Text;
                        ctrl.ControlType = ControlType.TextBox;
                    }
                    else if (control.GetType() == typeof(ComboBox))
                    {
                        ComboBox comboBox = (ComboBox)control;
                        ctrl.Name = comboBox.Name;
                        ctrl.Caption = comboBox.Text;
                        ctrl.ControlType = ControlType.ComboBox;

                    }
                    else if (control.GetType() == typeof(Button))
                    {
                        Button button = (Button)control;
                        ctrl.Name = button.Name;
                        ctrl.Caption = button.Text;
                        ctrl.ControlType = ControlType.Button;
                    }
                    else if (control.GetType() == typeof(RadioButton))
                    {
                        RadioButton radioButton = (RadioButton)control;
                        ctrl.Name = radioButton.Name;
                        ctrl.Caption = radioButton.Text;
                        ctrl.ControlType = ControlType.RadioButton;
                    }
                    else if (control.GetType() == typeof(TabControl))
                    {
                        TabControl tabControl = (TabControl)control;
                        ctrl.Name = tabControl.Name;
                        ctrl.Caption = tabControl.Text;
                        ctrl.ControlType = ControlType.TabControl;
                    }
                    #endregion

                    // Controls that match no branch are still added, carrying only the type name
                    // and language fields; Name and Caption stay unset.
                    list.Add(ctrl);
                }
            }
            catch (Exception ex)
            {

            }
            return list;
        }
        #endregion
        #endregion
        #region 反射工具私有实用方法
        /// <summary>
        /// 将字段数组转化成实体数组
        /// </summary>
        /// <param name="fieldInfoArray">字段数组</param>
        private static List<FieldEntity> FieldInfo2FieldEntity(List<System.Reflection.FieldInfo> fieldInfoArray, object obj)
        {
            // Converts each field into a FieldEntity using the current value read from obj. If
            // anything throws part-way, the entries built so far are returned.
            List<FieldEntity> list = new List<FieldEntity>();
            FieldEntity field = null ;
            object objValue = null;
            try
            {
                 objValue = null;
                foreach (System.Reflection.FieldInfo fieldInfo in fieldInfoArray)
                {
                    field = new FieldEntity();
                    field.Name = fieldInfo.Name;
                    objValue = fieldInfo.GetValue(obj);
                    // Unlike the exact type tests in GetControlsArray(Form), `is` also matches
                    // TextBox subclasses.
                    if (objValue is TextBox)
                    {
                        TextBox txtBox = (TextBox)objValue;
                        field.Caption = txtBox.Text;
                    }
                    else
                    {
                        // A null value becomes an empty Caption instead of null.
                        field.Caption = objValue != null ? objValue.ToString() : string.Empty;
                    }
                    field.TranslateCaption = string.Empty;
                    // Here LanguageType is set to an empty string, while ControlEntity records use
                    // the LanguageType enum.
                    field.LanguageType = string.Empty;
                    field.LanguageName = string.Empty;
                    list.Add(field);
                }
            }
            catch (Exception ex)
            {

            }
            return list;
        }

        /// <summary>
        /// 通过类名动态实例化一个对象，获取对象字段数组
        /// </summary>
        /// <param name="obj">类对象</param>
        private static List<string> GetFileds(object obj)
        {
            // Returns only the names of all fields, unfiltered, in the order GetFields gives them.
            List<string> list = new List<string>();
            List<FieldInfo> fieldInfoArray = GetFiledInfoByStartName(obj);
            foreach (FieldInfo fieldInfo in fieldInfoArray)
            {
                list.Add(fieldInfo.Name);
            }
            return list;
        }

        /// <summary>
        /// 获取类中指定标记的字段信息
        /// </summary>
        /// <param name="obj">类对象</param>
        /// <param name="fieldName">字段名彪</param>
        private static System.Reflection.FieldInfo GetFiledInfoByFieldName(object obj, string fieldName)
        {
            System.Reflection.FieldInfo fieldInfo = null;
            try
            {
                // GetField returns null when no field of that name matches BindFlag.
                fieldInfo = obj.GetType().GetField(fieldName, BindFlag);
            }
            catch (Exception ex)
            {

            }
            return fieldInfo;
        }

        /// <summary>
        /// 获取类中指定标记的字段信息
        /// </summary>
        /// <param name="obj">类对象</param>
        /// <param name="startFieldName">字段的名的前缀名（可选填）,比如需要"md5"开头的字段，startFieldName=new string[]{"md5"}</param>
        private static List<System.Reflection.FieldInfo> GetFiledInfoByStartName(object obj, string[] startFieldName = null)
        {
            // An empty list is returned both when nothing matches and when obj is null.
            List<System.Reflection.FieldInfo> fieldInfoList = new List<FieldInfo>();
            try
            {
                System.Reflection.FieldInfo[] infoArr = obj.GetType().GetFields(BindFlag);
                bool NeedStartWith = false;
                foreach (FieldInfo info in infoArr)
                {
                    // A null or empty prefix array turns filtering off, so every field is kept.
                    if (startFieldName != null && startFieldName.Count() > 0)
                    {
                        NeedStartWith = true;
                    }
                    if (NeedStartWith)
                    {
                        foreach (string startName in startFieldName)
                        {
                            // A field that matches more than one prefix is added once. For example,
                            // prefixes "md" and "md5" add "md5Key" a single time.
                            if (info.Name.StartsWith(startName))
                            {
                                // StartsWith is case-sensitive, so "radio" matches "radioButton1"
                                // but not "RadioButton1".
                                fieldInfoList.Add(info);
                                break;
                            }
                        }
                    }
                    else
                    {
                        fieldInfoList.Add(info);
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return fieldInfoList;
        }

        /// <summary>
        /// 获取指定界面里的控件数组
        /// </summary>
        /// <param name="form">界面</param>
        private static List<Control> GetWinformControls(Form form)
        {
            // Builds a depth-first, parent-first list. For a form holding a panel (containing a
            // button) followed by a label, the order is panel, button, label.
            List<Control> controlList = new List<Control>();
            Control.ControlCollection controls = form.Controls;
            foreach (Control item in controls)
            {
                controlList.Add(item);
                if (item.Controls != null && item.Controls.Count > 0)
                {
                    // Recursion goes through the Control overload, since the children are Controls
                    // rather than Forms.
                    controlList.AddRange(GetWinformControls(item));
                }
            }
            return controlList;
        }

        /// <summary>
        /// 获取指定界面里的控件数组
        /// </summary>
        /// <param name="fatherControl">父容器</param>
        private static List<Control> GetWinformControls(Control fatherControl)
        {
            // Same walk as the Form overload, starting from any container control.
            List<Control> controlList = new List<Control>();
            Control.ControlCollection controls = fatherControl.Controls;
            foreach (Control item in controls)
            {
                controlList.Add(item);
                if (item.Controls != null && item.Controls.Count > 0)
                {
                    controlList.AddRange(GetWinformControls(item));
                }
            }
            return controlList;
        }

        #endregion
    }
}
