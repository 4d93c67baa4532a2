#!/usr/bin/env python3
"""Writes the generated part (*.g.cs: InitializeComponent + x:Name fields) of each .xaml of the accessories app,
as the phone's XAML build step would (like 025's Pages/Store/ArtistBiography.g.cs). Run from the repo root."""
import glob, os, re, sys
import xml.etree.ElementTree as ET

ROOT = '008_NokiaDeviceHub/src'
ASSEMBLY = 'Nokia.DeviceHub'
XNS = 'http://schemas.microsoft.com/winfx/2006/xaml'
PRES = 'http://schemas.microsoft.com/winfx/2006/xaml/presentation'
DEFAULT = {  # presentation namespace element -> CLR type
    'Grid': 'System.Windows.Controls.Grid', 'StackPanel': 'System.Windows.Controls.StackPanel',
    'TextBlock': 'System.Windows.Controls.TextBlock', 'TextBox': 'System.Windows.Controls.TextBox',
    'Button': 'System.Windows.Controls.Button', 'ListBox': 'System.Windows.Controls.ListBox',
    'Image': 'System.Windows.Controls.Image', 'ScrollViewer': 'System.Windows.Controls.ScrollViewer',
    'CheckBox': 'System.Windows.Controls.CheckBox', 'HyperlinkButton': 'System.Windows.Controls.HyperlinkButton',
    'RichTextBox': 'System.Windows.Controls.RichTextBox', 'Paragraph': 'System.Windows.Documents.Paragraph',
    'Border': 'System.Windows.Controls.Border', 'ContentControl': 'System.Windows.Controls.ContentControl',
    'ItemsControl': 'System.Windows.Controls.ItemsControl', 'PasswordBox': 'System.Windows.Controls.PasswordBox',
    'ProgressBar': 'System.Windows.Controls.ProgressBar', 'Canvas': 'System.Windows.Controls.Canvas',
    'UserControl': 'System.Windows.Controls.UserControl', 'Rectangle': 'System.Windows.Shapes.Rectangle',
    'RadioButton': 'System.Windows.Controls.RadioButton', 'Application': 'System.Windows.Application', 'Run': 'System.Windows.Documents.Run',
    'ContentPresenter': 'System.Windows.Controls.ContentPresenter', 'Slider': 'System.Windows.Controls.Slider',
    'DataTemplate': 'System.Windows.DataTemplate', 'Hyperlink': 'System.Windows.Documents.Hyperlink',
    'Storyboard': 'System.Windows.Media.Animation.Storyboard', 'VisualState': 'System.Windows.VisualState',
    'VisualStateGroup': 'System.Windows.VisualStateGroup', 'Style': 'System.Windows.Style',
    'SolidColorBrush': 'System.Windows.Media.SolidColorBrush',
}

def clr(tag, nsmap):
    ns, _, local = tag[1:].partition('}') if tag.startswith('{') else ('', '', tag)
    if ns == PRES or ns == '':
        return DEFAULT.get(local, 'System.Windows.Controls.' + local)
    m = re.match(r'clr-namespace:([\w.]+)', ns)
    return (m.group(1) + '.' + local) if m else local

def gen(path):
    text = open(path, encoding='utf-8').read()
    root = ET.fromstring(text)
    cls = root.get('{%s}Class' % XNS)
    if not cls:
        return None
    ns, _, name = cls.rpartition('.')
    base = clr(root.tag, None)
    fields = []
    for el in root.iter():
        n = el.get('{%s}Name' % XNS) or (el.get('Name') if el is not root else None)
        if n and n not in [f[1] for f in fields]:
            if '.' in el.tag.rpartition('}')[2]:
                continue
            fields.append((clr(el.tag, None), n))
    rel = os.path.relpath(path, ROOT).replace(os.sep, '/')
    out = ['// Generated part of %s (what the XAML build step writes): loads the page from its .xaml and finds its named elements.' % rel,
           'namespace %s {' % ns, '', '    public partial class %s : %s {' % (name, base), '']
    for t, n in fields:
        out.append('        internal %s %s;' % (t, n))
        out.append('')
    out += ['        private bool _contentLoaded;', '',
            '        [System.Diagnostics.DebuggerNonUserCodeAttribute()]',
            '        public void InitializeComponent() {',
            '            if (_contentLoaded) {', '                return;', '            }',
            '            _contentLoaded = true;',
            '            System.Windows.Application.LoadComponent(this, new System.Uri("/%s;component/%s", System.UriKind.Relative));' % (ASSEMBLY, rel)]
    for t, n in fields:
        out.append('            this.%s = ((%s)(this.FindName("%s")));' % (n, t, n))
    out += ['        }', '    }', '}', '']
    target = path[:-5] + '.g.cs'
    open(target, 'w', encoding='utf-8').write('\n'.join(out))
    return target

if __name__ == '__main__':
    for p in sorted(glob.glob(ROOT + '/**/*.xaml', recursive=True)):
        t = gen(p)
        if t:
            print(t)
