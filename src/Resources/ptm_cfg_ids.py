#!/usr/bin/env python3
"""Lists the resource ids, grid names and report caption ids that the code (src/**/*.cs) and the
report layouts (src/PTMRep/*.rpx) ask for and checks them against ptm_cfg.source.xml. Usage: ptm_cfg_ids.py [--list]  (run from anywhere)."""
import os, re, sys, glob
import xml.etree.ElementTree as ET

HERE = os.path.dirname(os.path.abspath(__file__))
SRC = os.path.dirname(HERE)
LIT = r'"([^"\\]+)"'

def scan():
    ids, grids, reports, report_set = {}, {}, {}, set()
    for path in glob.glob(os.path.join(SRC, '**', '*.cs'), recursive=True):
        text = open(path, encoding='utf-8', errors='replace').read()
        rel = os.path.relpath(path, SRC)
        types = dict(re.findall(r'this\.(\w+)\s*=\s*new\s+([\w.]+)\s*\(', text))
        consts = dict(re.findall(r'\b(\w+)\s*=\s*' + LIT + r'\s*;', text))
        def add(i, how):
            ids.setdefault(i, set()).add((rel, how))
        for ctl, val in re.findall(r'([\w.]*?)\.?Tag\s*=\s*' + LIT, text):
            name = ctl.split('.')[-1] if ctl else 'this'
            add(val, 'tag:' + types.get(name, 'Form' if name == 'this' else '?').split('.')[-1])
        for m in re.finditer(r'GetResourceDef(Formated|Report)?\s*\(\s*(' + LIT + r'|(?:this\.)?(\w+)\s*\))', text):
            val = m.group(3) or consts.get(m.group(4) or '')
            if not val:
                continue
            if m.group(1) == 'Report':
                reports.setdefault(val, set()).add(rel)
            else:
                add(val, 'call')
        for m in re.finditer(r'(?:DecorateGridAndInitColumns\s*\(\s*[^,]+,|EntitySelectorGridName\s*=)\s*(' + LIT + r'|(?:this\.)?(\w+))', text):
            val = m.group(2) or consts.get(m.group(3) or '')
            if val or m.group(3) not in ('string', 'm_SelectorGridName'):   # the selector's name is set by its callers
                grids.setdefault(val or '?' + m.group(3), set()).add(rel)
        # captions of look-up columns: <table>.<column>, for the display column when extra
        # columns are shown (always for UILookUpSelectorEx) and for each extra column
        for m in re.finditer(r'(\w+)\.BindLookUpToDataTable(?:SQL)?\s*\(([^;]*?)\)\s*;', text, re.S):
            args = m.group(2)
            lits = re.findall(LIT, re.sub(r'new\s+ArrayList.*', '', args, flags=re.S))
            extra = re.search(r'new\s+ArrayList\s*\(\s*new\s+[sS]tring\s*\[\s*\]\s*\{([^}]*)\}', args)
            extra = re.findall(LIT, extra.group(1)) if extra else []
            if len(lits) < 4:
                continue
            # the look-up's list is edited in FormDialogNomenclature: caption <table>, field <table>.<name column>
            if lits[0] not in ('Contact', 'PropertyDetail', 'Tenant', 'Room'):
                add(lits[0], 'nomenclature')
                add(lits[0] + '.' + lits[3], 'nomenclature')
            if extra or types.get(m.group(1), '').endswith('UILookUpSelectorEx'):
                for c in [lits[3]] + extra:
                    add(lits[0] + '.' + c, 'lookup')
        report_set.update(re.findall(r'SetResourceDefReport\s*\(\s*' + LIT, text))
        # tag lists of menus, tool bars and tab pages (also over several lines)
        for m in re.finditer(r'(?:CreateMenu|DecorateToolbar|CreateToolbar|ToolbarItemAddRange)\s*\(([^;]*?)\)\s*;', text, re.S):
            for v in re.findall(r'"([0-9]{4})"', m.group(1)):
                add(v, 'list')
        # message ids chosen in a variable and then looked up
        for v in re.findall(r'resValue\s*=\s*"([0-9]{4})"', text):
            add(v, 'call')
        if rel.endswith('Licence2Processor.cs'):   # LicDataMailToCustomer's answer is looked up by PTMLicense2
            for v in re.findall(r'return\s*"([0-9]{4})"', text):
                add(v, 'call')
        # event args, splash and message tags
        for line in text.splitlines():
            if re.search(r'CreateMenu|CreateToolbar|ToolbarItemAddRange|arrSubMenuItemTags|PTMEControlEventArgs\s*\(|SplashScreen\s*\(|MessageTag|SelectorTitleTag|CommentTag|ToolbarSelectedItem\s*=', line):
                for v in re.findall(r'"([0-9]{4})"', line):
                    add(v, 'list')
    # report labels: FormReport sets each Label's text from GetResourceDefReport(label Tag)
    for path in glob.glob(os.path.join(SRC, 'PTMRep', '*.rpx')):
        for e in ET.parse(path).iter('Label'):
            if e.get('Tag') and e.get('Tag') not in report_set:   # ids the report code sets itself are left out
                reports.setdefault(e.get('Tag'), set()).add(os.path.relpath(path, SRC))
    for v in ('1005', '1006', '1007', '1008', '1009', '1010', '1206'):   # side-bar entries (UISideBar)
        add(v, 'list')
    return ids, grids, reports

def defined():
    root = ET.parse(os.path.join(HERE, 'ptm_cfg.source.xml')).getroot()
    res = [r.get('id') for sec in ('captions_common', 'captions_databound') for r in root.findall(sec + '/res')]
    grids = [g.get('name') for g in root.findall('grid_descriptions/grid_columns/grid')]
    styles = {st.get('name') for st in root.findall('grid_descriptions/grid_styles/style')}
    # PTMGUIDecorator unboxes each column's style, so it must exist
    bad = ['%s.%s' % (g.get('name'), c.get('name')) for g in root.findall('grid_descriptions/grid_columns/grid')
           for c in g.findall('col') if c.get('style_name') not in styles]
    reps = [r.get('id') for r in root.findall('reports/res')]
    return res, grids, reps, bad

if __name__ == '__main__':
    ids, grids, reports = scan()
    if '--list' in sys.argv:
        for i in sorted(ids):
            print(i, '\t', ' '.join(sorted({h for _, h in ids[i]})), '\t', ' '.join(sorted({os.path.basename(f) for f, _ in ids[i]})))
        for g in sorted(grids):
            print('GRID', g, ' '.join(sorted(grids[g])))
        for r in sorted(reports):
            print('REPORT', r)
        sys.exit(0)
    res, gr, reps, nostyle = defined()
    bad = len(nostyle)
    for x in nostyle: print('column without a defined style', x)
    for kind, have, want in (('id', res, ids), ('grid', gr, grids), ('report', reps, reports)):
        dup = sorted({x for x in have if have.count(x) > 1})
        miss = sorted(set(want) - set(have))
        for x in dup: print('duplicate', kind, x)
        for x in miss: print('missing', kind, x, sorted({f for f in want[x]} if kind != 'id' else {f for f, _ in want[x]}))
        bad += len(dup) + len(miss)
    print('%d ids, %d grids, %d report ids asked for; %d problems' % (len(ids), len(grids), len(reports), bad))
    sys.exit(1 if bad else 0)
